// Stand-in for Unity's Mathf and Random (UnityEngine); not Unity's code.
using System;

namespace UnityEngine;

public static class Mathf
{
    public const float PI = MathF.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
    public static readonly float Epsilon = float.Epsilon;

    public static float Abs(float f) => MathF.Abs(f);
    public static float Min(float a, float b) => MathF.Min(a, b);
    public static float Max(float a, float b) => MathF.Max(a, b);
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0f, 1f);
    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Tan(float f) => MathF.Tan(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static bool Approximately(float a, float b) => Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), Epsilon * 8);
    public static float Repeat(float t, float length) => Clamp(t - MathF.Floor(t / length) * length, 0f, length);
    // In (-180, 180].
    public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); return d > 180f ? d - 360f : d; }
}

public static class Random
{
    static System.Random rng = new();
    public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    public static float Range(float min, float max) => min + (max - min) * value;
    // In [min, max): max only when min == max.
    public static int Range(int min, int max) => min == max ? min : min + (int)Math.Floor(rng.NextDouble() * ((long)max - min));
}
