// Stand-in for Unity's Quaternion (UnityEngine); not Unity's code.
using System;
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

[Serializable]
public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new(0, 0, 0, 1);
    public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    public Quaternion normalized { get { float m = MathF.Sqrt(Dot(this, this)); return m < 1e-20f ? identity : new(x / m, y / m, z / m, w / m); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var n = axis.normalized;
        float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
        return n == Vector3.zero ? identity : new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
    }

    // Degrees; applied Z first, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    // Each angle in [0, 360).
    public Vector3 eulerAngles
    {
        get
        {
            float m12 = 2 * (y * z - w * x);
            if (MathF.Abs(m12) >= 0.999999f) return Deg(-MathF.Sign(m12) * MathF.PI / 2, MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)), 0);
            return Deg(MathF.Asin(-m12), MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)), MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)));
        }
    }
    static Vector3 Deg(float x, float y, float z) => new(Deg(x), Deg(y), Deg(z));
    static float Deg(float r) { float d = Mathf.Repeat(r * Mathf.Rad2Deg, 360f); return d >= 360f ? 0f : d; }

    public static Quaternion LookRotation(Vector3 forward, Vector3? upwards = null)
    {
        var f = forward.normalized;
        var q = Euler(MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        Vector3 u = Vector3.ProjectOnPlane(upwards ?? Vector3.up, f), u1 = q * Vector3.up;
        // A zero forward gives identity here with no log message, where Unity also logs that the
        // look rotation viewing vector is zero.
        return f == Vector3.zero ? identity : AngleAxis(MathF.Atan2(Vector3.Dot(f, Vector3.Cross(u1, u)), Vector3.Dot(u1, u)) * Mathf.Rad2Deg, f) * q;
    }

    public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

    // t clamped; the shorter way round.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Mix(a, b, 1 - Mathf.Clamp01(t), Mathf.Clamp01(t));
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        float th = MathF.Acos(Math.Min(MathF.Abs(Dot(a, b)), 1f)), s = MathF.Sin(th);
        t = Mathf.Clamp01(t);
        return s < 1e-3f ? Lerp(a, b, t) : Mix(a, b, MathF.Sin((1 - t) * th) / s, MathF.Sin(t * th) / s);
    }
    static Quaternion Mix(Quaternion a, Quaternion b, float wa, float wb)
    {
        if (Dot(a, b) < 0) wb = -wb;
        return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).normalized;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
}
