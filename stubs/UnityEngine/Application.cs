// Stand-in for Unity's Application and SystemLanguage (UnityEngine); not Unity's code.
using System.IO;

namespace UnityEngine;

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
    Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
    Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
    Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
}

public static class Application
{
    public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

    public static bool isEditor => EngineHost.IsEditor;
    /// <summary>
    /// Always true here, while Unity's Application.isPlaying is false in the editor outside Play
    /// mode.
    /// </summary>
    public static bool isPlaying => true;
    public static string productName => string.IsNullOrEmpty(EngineHost.ProductName) ? "Game" : EngineHost.ProductName;
    public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
    // A fresh temp folder per EngineHost.Reset.
    public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(EngineHost.TempRoot, "data" + EngineHost.resets)).FullName;
    // No advertising id here: false, and no callback.
    public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) => false;
}
