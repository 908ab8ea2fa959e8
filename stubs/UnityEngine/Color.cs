// Stand-in for Unity's Color (UnityEngine); not Unity's code.
using System;
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

[Serializable]
public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color white => new(1, 1, 1);
    public static Color red => new(1, 0, 0);
    public static Color blue => new(0, 0, 1);
    public static Color magenta => new(1, 0, 1);

    public static Color Lerp(Color x, Color y, float t) => x + (y - x) * Mathf.Clamp01(t);
    public static Color operator +(Color x, Color y) => new(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
    public static Color operator -(Color x, Color y) => new(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    public static Color operator *(Color x, float f) => new(x.r * f, x.g * f, x.b * f, x.a * f);
    public static bool operator ==(Color x, Color y) { var d = x - y; return d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a < 1e-10f; }
    public static bool operator !=(Color x, Color y) => !(x == y);
}
