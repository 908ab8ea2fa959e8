// Stand-in for Unity's 2D physics (box collider rays in the XY plane, Rigidbody2D integration); not Unity's code.
using System;
using System.Linq;

namespace UnityEngine;

public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

public struct RaycastHit2D
{
    public Collider2D collider;
    public Vector2 point, normal;
    public float distance;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public class Collider2D : Component
{
    public bool enabled = true, isTrigger;
    public Vector2 offset;
    internal virtual Vector2 Half => Vector2.zero;
    internal bool Live => this != null && enabled && gameObject.activeInHierarchy;
    Vector2 Local(Vector2 p) => (Vector2)transform.InverseTransformPoint(new Vector3(p.x, p.y, transform.position.z)) - offset;
    bool Inside(Vector2 l) => Mathf.Abs(l.x) <= Half.x && Mathf.Abs(l.y) <= Half.y;

    public Bounds bounds
    {
        get
        {
            var b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
            for (int i = 0; i < 4; i++) b.Encapsulate(transform.TransformPoint(offset + new Vector2(Half.x * ((i & 1) * 2 - 1), Half.y * ((i & 2) - 1))));
            return new Bounds(b.center, new Vector3(b.size.x, b.size.y, 0));
        }
    }

    // A ray starting inside hits at distance 0 with the normal against it.
    internal bool Cast(Vector2 origin, Vector2 dir, float max, out RaycastHit2D hit)
    {
        Vector2 o = Local(origin), d = Local(origin + dir) - o;
        bool inside = Inside(o), ok = Collider.Slab(new[] { o.x, o.y }, new[] { d.x, d.y }, new[] { Half.x, Half.y }, out var t, out var a, out var s);
        if (inside) t = 0;
        hit = new RaycastHit2D { collider = this, point = origin + dir * t, distance = t, normal = inside ? -dir : ((Vector2)Collider.TransformVector(transform, new Vector2(a == 0 ? s : 0, a == 1 ? s : 0))).normalized };
        return inside || ok && t <= max;
    }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Vector2 Half => size / 2;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity; // degrees per second
    public float gravityScale = 1;
    /// <summary>
    /// This field is stored but never read: Integrate sets the pose directly at each step, while
    /// Unity smooths the visible motion when interpolation is set.
    /// </summary>
    public RigidbodyInterpolation2D interpolation;
    public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

    internal void Integrate(float dt)
    {
        velocity += Physics2D.gravity * gravityScale * dt;
        position += velocity * dt;
        transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
    }
}

public static class Physics2D
{
    /// <summary>
    /// Gravity is read-only in this stub, while in Unity scripts can set Physics2D.gravity.
    /// </summary>
    public static Vector2 gravity => EngineHost.S.gravity2D;
    /// <summary>
    /// Only bodies are moved: no 2D contacts are resolved and no OnTriggerEnter2D or
    /// OnCollisionEnter2D family of messages is sent, unlike Unity.
    /// </summary>
    internal static void Step(float dt) { foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Integrate(dt); }

    // Nearest first (ties keep scene order); hits beyond the array's length are dropped.
    public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = -5)
    {
        var hits = Object.FindObjectsOfType<Collider2D>().Where(c => c.Live && (layerMask & 1 << c.gameObject.layer) != 0)
            .Select(c => c.Cast(origin, direction.normalized, distance, out var h) ? h : default).Where(h => h).OrderBy(h => h.distance).ToArray();
        int n = Math.Min(hits.Length, results.Length);
        Array.Copy(hits, results, n);
        return n;
    }
}
