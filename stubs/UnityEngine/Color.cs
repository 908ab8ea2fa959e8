// Stand-in for Unity's Color (UnityEngine); not Unity's code.
using System;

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
}
