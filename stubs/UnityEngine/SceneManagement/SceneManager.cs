// Stand-in for Unity's SceneManager over scenes the host registers by name; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single = 0, Additive = 1 }

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
    static string active = "";

    public static Scene GetActiveScene() => new Scene { name = active };

    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

    // An unregistered scene logs an error and gives null, as a scene missing from the build does.
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        if (sceneName == null || !builders.ContainsKey(sceneName))
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return null;
        }
        var op = new AsyncOperation();
        pending.Add((sceneName, mode, op));
        return op;
    }

    // Start of a frame: Single clears every object not kept by DontDestroyOnLoad, then the builder runs.
    internal static void CompletePending()
    {
        foreach (var (name, mode, op) in pending.ToArray())
        {
            pending.RemoveAll(p => p.op == op);
            if (mode == LoadSceneMode.Single) { GameObject.DestroySceneObjects(); active = name; }
            builders[name]();
            op.Complete();
        }
    }

    internal static void Reset() { builders.Clear(); pending.Clear(); active = ""; }
}
