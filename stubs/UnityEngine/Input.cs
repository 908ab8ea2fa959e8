// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode, over state the host sets (EngineHost.Settings.cs); not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { LeftAlt = 308 }

public struct Touch
{
    public int fingerId;
    public Vector2 position, deltaPosition;
    public float deltaTime;
    public TouchPhase phase;
}

public static class Input
{
    // Codes: mouse buttons 0.., keys 1000 + KeyCode. Presses/releases between frames show as Down/Up for the next frame.
    internal static Vector3 mouse;
    internal static List<Touch> touchList = new List<Touch>();
    static readonly HashSet<int> held = new HashSet<int>(), pressed = new HashSet<int>(), released = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();

    internal static void Set(int code, bool isDown)
    {
        if (isDown && held.Add(code)) pressed.Add(code);
        else if (!isDown && held.Remove(code)) released.Add(code);
    }

    internal static void BeginFrame()
    {
        down.UnionWith(pressed); up.UnionWith(released);
        pressed.Clear(); released.Clear();
    }

    internal static void EndFrame()
    {
        down.Clear(); up.Clear();
        touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToList();
    }

    internal static void Clear() { mouse = Vector3.zero; touchList.Clear(); foreach (var s in new[] { held, pressed, released, down, up }) s.Clear(); }

    public static Vector3 mousePosition => mouse;
    public static bool GetMouseButton(int button) => held.Contains(button);
    public static bool GetMouseButtonDown(int button) => down.Contains(button);
    public static bool GetMouseButtonUp(int button) => up.Contains(button);
    public static bool GetKey(KeyCode key) => held.Contains(1000 + (int)key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(1000 + (int)key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(1000 + (int)key);
    public static int touchCount => touchList.Count;
    public static Touch[] touches => touchList.ToArray();
    public static Touch GetTouch(int index) => touchList[index];
}
