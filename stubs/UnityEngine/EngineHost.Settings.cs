// Host side of the engine stand-in (NOT Unity's API): input, scenes, sorting layers, device settings.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static partial class EngineHost
{
    // Settings that Reset restores to these defaults.
    internal class Settings
    {
        internal int width = 1920, height = 1080, quality = 0, sdkInt = 28, shaderLevel = 50, cores = 4, mhz = 2400;
        internal string model = "Stand-in PC";
        internal List<string> layers = new List<string> { "Default" };
        internal Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal Vector2 gravity2D = new Vector2(0, -9.81f);
    }
    internal static Settings S = new Settings();

    // Mouse in screen pixels (z 0); buttons/keys held until released; Down/Up show for one frame.
    public static Vector3 MousePosition { get => Input.mouse; set => Input.mouse = new Vector3(value.x, value.y, 0); }
    public static void SetMouseButton(int button, bool down) => Input.Set(button, down);
    public static void SetKey(KeyCode key, bool down) => Input.Set(1000 + (int)key, down);
    // After each frame Began/Moved touches become Stationary, Ended/Canceled ones go.
    public static void SetTouches(params Touch[] touches) => Input.touchList = new List<Touch>(touches);
    // The builder creates the scene's objects; loads complete at the start of the next frame.
    public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
    // Sorting layers in drawing order; "Default" (id 0) goes first if not listed.
    public static void SetSortingLayers(params string[] namesInOrder)
    {
        S.layers = new List<string>(namesInOrder);
        if (!S.layers.Contains("Default")) S.layers.Insert(0, "Default");
    }
    public static string DeviceModel { get => S.model; set => S.model = value; }
    public static int ShaderLevel { get => S.shaderLevel; set => S.shaderLevel = value; }
    public static int ProcessorCount { get => S.cores; set => S.cores = value; }
    public static int ProcessorFrequency { get => S.mhz; set => S.mhz = value; } // MHz
    public static int AndroidSdkInt { get => S.sdkInt; set => S.sdkInt = value; } // android.os.Build.VERSION.SDK_INT
}
