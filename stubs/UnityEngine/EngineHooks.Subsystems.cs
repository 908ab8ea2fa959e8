// Stand-in engine loop: the input, scene, physics and animation steps (EngineHost.cs's hooks); not Unity's code.
using UnityEngine.SceneManagement;

namespace UnityEngine;

internal static partial class EngineHooks
{
    static partial void OnReset()
    {
        Input.Clear();
        SceneManager.Reset();
        Physics.Reset();
        EngineHost.S = new EngineHost.Settings();
        EventSystems.EventSystem.current = null;
    }

    static partial void OnFrameBegin() { SceneManager.CompletePending(); Input.BeginFrame(); }
    static partial void OnPhysicsStep(float fixedDeltaTime) { Physics.Step(fixedDeltaTime); Physics2D.Step(fixedDeltaTime); }
    static partial void OnAfterUpdate() { Animation.AdvanceAll(Time.deltaTime); }
    static partial void OnFrameEnd() { Input.EndFrame(); }
}
