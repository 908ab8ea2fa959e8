// Stand-in for Unity's PlayerPrefs (UnityEngine); not Unity's code. A JSON file at EngineHost.PlayerPrefsPath, written by Save.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    static Dictionary<string, string> values = new();

    /// <summary>
    /// Replaces all values with the file's, or with none when there is no file; Unity loads its
    /// stored prefs by itself.
    /// </summary>
    internal static void Load() => values = File.Exists(EngineHost.PlayerPrefsPath)
        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(EngineHost.PlayerPrefsPath)) : new();

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key, defaultValue);
    public static void SetString(string key, string value) => values[key] = value ?? "";

    public static void Save()
    {
        var path = Path.GetFullPath(EngineHost.PlayerPrefsPath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonConvert.SerializeObject(values));
    }
}
