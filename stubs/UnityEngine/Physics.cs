// Stand-in for Unity's 3D physics (collider raycasts, Rigidbody, trigger/collision messages from overlaps); not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

public struct RaycastHit
{
    public Vector3 point, normal;
    public float distance;
    public Collider collider;
}

public class Collision
{
    /// <summary>
    /// Only the other collider is filled in, while Unity's Collision also carries contact points,
    /// impulse, relative velocity and the other object.
    /// </summary>
    public Collider collider;
}

public abstract class Collider : Component
{
    public bool enabled = true, isTrigger;
    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    public abstract Bounds bounds { get; }
    internal bool Live => this != null && enabled && gameObject.activeInHierarchy;
    internal abstract bool Cast(Ray ray, out float distance, out Vector3 normal);

    // Hits from outside only, within maxDistance along the ray.
    public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        if (!Live || !Cast(ray, out var d, out var n) || d > maxDistance) return false;
        hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
        return true;
    }

    internal static Vector3 Scale(Transform t) { var s = t.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
    internal static Vector3 TransformVector(Transform t, Vector3 v) => t.TransformPoint(v) - t.TransformPoint(Vector3.zero);

    // Ray o + t*d against the box |x_i| <= h_i from outside: entry t and the entered face (n_axis = sign).
    internal static bool Slab(float[] o, float[] d, float[] h, out float t, out int axis, out float sign)
    {
        float tMax = float.PositiveInfinity; t = float.NegativeInfinity; axis = 0; sign = 0;
        for (int i = 0; i < o.Length; i++)
        {
            if (Mathf.Abs(d[i]) < 1e-12f) { if (Mathf.Abs(o[i]) > h[i]) return false; continue; }
            float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
            if (Mathf.Min(t1, t2) > t) { t = Mathf.Min(t1, t2); axis = i; sign = t1 > t2 ? 1 : -1; }
            tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
        }
        return t >= 0 && t <= tMax;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center, size = Vector3.one;

    public override Bounds bounds
    {
        get
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
            return b;
        }
    }

    // In local space (scale included); the distance stays in world units.
    internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
    {
        Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
        o -= center;
        bool hit = Slab(new[] { o.x, o.y, o.z }, new[] { d.x, d.y, d.z }, new[] { size.x / 2, size.y / 2, size.z / 2 }, out distance, out var a, out var s);
        normal = TransformVector(transform, new Vector3(a == 0 ? s : 0, a == 1 ? s : 0, a == 2 ? s : 0)).normalized;
        return hit;
    }
}

public class SphereCollider : Collider
{
    public Vector3 center;
    public float radius = 0.5f;
    float R { get { var s = Scale(transform); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }
    public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2 * R);

    internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
    {
        var c = transform.TransformPoint(center); var oc = ray.origin - c;
        float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - R * R, disc = b * b - q;
        distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
        normal = (ray.GetPoint(distance) - c).normalized;
        return q >= 0 && disc >= 0 && b <= 0;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public bool useGravity = true;
    public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
    /// <summary>
    /// This field is stored but never read: Integrate moves the transform straight to each step's
    /// pose, while Unity smooths the visible motion between steps when interpolation is set.
    /// </summary>
    public RigidbodyInterpolation interpolation;
    Vector3 force, torque;

    public Vector3 position { get => transform.position; set => transform.position = value; }
    // Force/Acceleration act in the next step, Impulse/VelocityChange at once; unit inertia.
    public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => Add(ref velocity, ref force, f, mode);
    public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) => Add(ref angularVelocity, ref torque, t, mode);
    void Add(ref Vector3 v, ref Vector3 acc, Vector3 f, ForceMode m)
    {
        if (m == ForceMode.Force || m == ForceMode.Impulse) f /= mass;
        if (m == ForceMode.Force || m == ForceMode.Acceleration) acc += f; else v += f;
    }

    internal void Integrate(float dt)
    {
        velocity = (velocity + (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt) * Mathf.Clamp01(1 - drag * dt);
        angularVelocity = Vector3.ClampMagnitude((angularVelocity + torque * dt) * Mathf.Clamp01(1 - angularDrag * dt), maxAngularVelocity);
        transform.position += velocity * dt;
        float w = angularVelocity.magnitude;
        if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
        force = torque = Vector3.zero;
    }
}

public static class Physics
{
    /// <summary>
    /// Gravity is read-only in this stub and comes from the host's settings, while Unity lets
    /// scripts set Physics.gravity.
    /// </summary>
    public static Vector3 gravity => EngineHost.S.gravity;
    static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

    static void Send(Collider c, string msg, object arg)
    {
        if (c == null) return;
        c.gameObject.SendMessage(msg, arg);
        var rb = c.attachedRigidbody;
        if (rb != null && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(msg, arg);
    }

    static void Notify(Collider a, Collider b, bool trigger, string phase)
    {
        if (trigger) { Send(a, "OnTrigger" + phase, b); Send(b, "OnTrigger" + phase, a); return; }
        Send(a, "OnCollision" + phase, new Collision { collider = b });
        Send(b, "OnCollision" + phase, new Collision { collider = a });
    }

    // A fixed step: integrate bodies, then Enter/Stay/Exit from bounds overlaps. A pair needs a Rigidbody;
    // triggers need one side isTrigger.
    internal static void Step(float dt)
    {
        foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
        var cols = Object.FindObjectsOfType<Collider>().Where(c => c.Live).Select(c => (c, c.bounds, c.attachedRigidbody)).ToList();
        var now = new Dictionary<(Collider, Collider), bool>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                var ((a, ab, ra), (b, bb, rb)) = (cols[i], cols[j]);
                bool trigger = a.isTrigger || b.isTrigger;
                // Overlap is tested on world axis-aligned bounds, not on the shapes, so spheres
                // and rotated boxes can report contact where Unity's exact shapes would not.
                // Nothing pushes non-trigger pairs apart either, unlike Unity's collision
                // response.
                if (ra == rb || !ab.Intersects(bb)) continue;
                now[contacts.ContainsKey((b, a)) ? (b, a) : (a, b)] = trigger;
            }
        var prev = contacts; contacts = now;
        foreach (var p in now) Notify(p.Key.Item1, p.Key.Item2, p.Value, prev.ContainsKey(p.Key) ? "Stay" : "Enter");
        foreach (var p in prev) if (!now.ContainsKey(p.Key) && p.Key.Item1 != null && p.Key.Item2 != null) Notify(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
    }

    internal static void Reset() => contacts.Clear();
}
