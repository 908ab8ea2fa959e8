// Stand-in for Unity's Resources and TextAsset (UnityEngine); not Unity's code.
// Text files come from Resources/ next to the running assembly; other assets are registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class TextAsset : Object
{
    public TextAsset(string text) => this.text = text;
    public string text { get; }
    public override string ToString() => text;
}

public class ResourceRequest : AsyncOperation
{
    public Object asset { get; internal set; }
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> registered = new();
    internal static readonly List<ResourceRequest> requests = new();

    // A registered asset, else a text file as a TextAsset, else null.
    public static Object Load(string path)
    {
        if (registered.TryGetValue(path, out var asset) && asset) return asset;
        var file = new[] { ".txt", ".json", ".bytes", "" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
        return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
    }
    public static T Load<T>(string path) where T : Object => Load(path) as T;
    // Read at once; the request is done at the start of the next frame.
    public static ResourceRequest LoadAsync(string path) { var r = new ResourceRequest { asset = Load(path) }; requests.Add(r); return r; }
    internal static void CompleteRequests() { foreach (var r in requests.ToArray()) r.Complete(); requests.Clear(); }

    public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
}
