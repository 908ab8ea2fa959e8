// The host's side of the engine stand-in: tests and the example play Unity through it. Not Unity's API.
// Internals: GameObject.all, .DestroySceneObjects() (roots not DontDestroyOnLoad), AsyncOperation.Complete(),
// Messages.Call, Report, Time.inFixedStep.
// Messages go to MonoBehaviours only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static partial class EngineHost
{
    internal static readonly string TempRoot = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
    internal static int resets;
    static string prefsPath;

    // Thrown by messages and coroutines: logged, and the frame goes on.
    public static readonly List<Exception> Exceptions = new();
    public static bool IsEditor { get; set; }
    public static string ProductName { get; set; } = "Game";
    public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
    // Setting it (re)loads PlayerPrefs from that file; null is a default temp file.
    public static string PlayerPrefsPath { get => prefsPath ?? Path.Combine(TempRoot, "playerprefs.json"); set { prefsPath = value; PlayerPrefs.Load(); } }
    public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

    internal static void Report(Exception e) { Exceptions.Add(e); Debug.LogException(e); }

    // Destroys everything at once, clears state. PlayerPrefs: read again from a path the host set, else start empty.
    public static void Reset()
    {
        // Objects made in an OnDestroy during the teardown go too (a few passes at most).
        for (int pass = 0; pass < 5 && GameObject.all.Count > 0; pass++)
            foreach (var g in GameObject.all.ToArray()) if (g.transform.parent is null) g.DestroyNow();
        GameObject.all.Clear();
        Object.pending.Clear();
        Coroutine.running.Clear();
        Time.Reset();
        Resources.registered.Clear();
        Resources.requests.Clear();
        (IsEditor, ProductName, SystemLanguage) = (false, "Game", SystemLanguage.English);
        resets++;
        if (prefsPath == null && File.Exists(PlayerPrefsPath)) File.Delete(PlayerPrefsPath);
        PlayerPrefs.Load();
        EngineHooks.Reset();
        Exceptions.Clear();
    }

    // One frame, in Unity's order (Start also runs before the fixed steps).
    public static void Step(float dt = 1f / 60f)
    {
        Time.Advance(dt);
        EngineHooks.FrameBegin();
        Resources.CompleteRequests();
        Starts();
        while (Time.NextFixedStep())
        {
            Send("FixedUpdate");
            EngineHooks.PhysicsStep(Time.fixedDeltaTime);
        }
        Starts();
        Send("Update");
        Coroutine.ResumeAll();
        EngineHooks.AfterUpdate();
        Send("LateUpdate");
        Object.DestroyPending();
        EngineHooks.FrameEnd();
    }

    public static void Run(int frames, float dt = 1f / 60f) { for (int i = 0; i < frames; i++) Step(dt); }
    public static void RunSeconds(float seconds, float dt = 1f / 60f) => Run((int)Math.Ceiling(seconds / dt - 1e-4), dt);
    public static bool RunUntil(Func<bool> condition, int maxFrames = 10000, float dt = 1f / 60f)
    {
        for (int i = 0; i < maxFrames && !condition(); i++) Step(dt);
        return condition();
    }

    static List<MonoBehaviour> Scripts() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    static bool Runs(MonoBehaviour mb) => mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
    static void Starts() { foreach (var mb in Scripts()) if (!mb.started && mb.awoken && Runs(mb)) { mb.started = true; Messages.Call(mb, "Start"); } }
    static void Send(string message) { foreach (var mb in Scripts()) if (mb.started && Runs(mb)) Messages.Call(mb, message); }
}

// The per-frame parts, implemented in EngineHooks.Subsystems.cs.
internal static partial class EngineHooks
{
    static partial void OnReset();                           // in EngineHost.Reset
    static partial void OnFrameBegin();                      // after time advanced: scene loads, input edges
    static partial void OnPhysicsStep(float fixedDeltaTime); // after each FixedUpdate pass
    static partial void OnAfterUpdate();                     // after Update and coroutines: animations
    static partial void OnFrameEnd();                        // after end-of-frame destroys
    internal static void Reset() => OnReset();
    internal static void FrameBegin() => OnFrameBegin();
    internal static void PhysicsStep(float fixedDeltaTime) => OnPhysicsStep(fixedDeltaTime);
    internal static void AfterUpdate() => OnAfterUpdate();
    internal static void FrameEnd() => OnFrameEnd();
}
