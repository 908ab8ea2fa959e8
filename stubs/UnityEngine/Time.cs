// Stand-in for Unity's Time (UnityEngine); not Unity's code.
namespace UnityEngine;

public static class Time
{
    static float frameTime, frameDelta;
    // In FixedUpdate and the physics step: the fixed clock.
    internal static bool inFixedStep;

    public static float time => inFixedStep ? fixedTime : frameTime;
    public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float fixedTime { get; private set; }
    public static float smoothDeltaTime { get; private set; }
    // Simulated: host frames' dt, ignoring timeScale.
    public static float realtimeSinceStartup { get; private set; }
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }

    internal static void Reset()
    {
        frameTime = frameDelta = fixedTime = realtimeSinceStartup = smoothDeltaTime = 0f;
        (fixedDeltaTime, timeScale, frameCount, inFixedStep) = (0.02f, 1f, 0, false);
    }

    internal static void Advance(float dt)
    {
        realtimeSinceStartup += dt;
        // No cap here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime (a third of a
        // second by default).
        frameDelta = dt * timeScale;
        frameTime += frameDelta;
        smoothDeltaTime = frameCount++ == 0 ? frameDelta : smoothDeltaTime + (frameDelta - smoothDeltaTime) * 0.2f;
    }

    internal static bool NextFixedStep()
    {
        inFixedStep = fixedDeltaTime > 0f && fixedTime + fixedDeltaTime <= frameTime + 1e-5f;
        if (inFixedStep) fixedTime += fixedDeltaTime;
        return inFixedStep;
    }
}
