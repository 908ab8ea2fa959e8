// Stand-in for Unity's Plane, Ray, Bounds and LayerMask (UnityEngine); not Unity's code.

namespace UnityEngine;

public struct Plane(Vector3 inNormal, float d)
{
    public Plane(Vector3 inNormal, Vector3 inPoint) : this(inNormal, -Vector3.Dot(inNormal.normalized, inPoint)) { }
    public Vector3 normal { get; set; } = inNormal.normalized;
    public float distance { get; set; } = d;
    public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
    public Vector3 ClosestPointOnPlane(Vector3 p) => p - normal * GetDistanceToPoint(p);
    // The signed distance also when the plane is behind (then false).
    public bool Raycast(Ray ray, out float enter)
    {
        float vdot = Vector3.Dot(ray.direction, normal);
        enter = Mathf.Approximately(vdot, 0f) ? 0f : -GetDistanceToPoint(ray.origin) / vdot;
        return enter > 0f;
    }
}

public struct Ray(Vector3 origin, Vector3 direction)
{
    Vector3 dir = direction.normalized;
    public Vector3 origin { get; set; } = origin;
    public Vector3 direction { get => dir; set => dir = value.normalized; }
    public Vector3 GetPoint(float distance) => origin + dir * distance;
}

public struct Bounds(Vector3 center, Vector3 size)
{
    public Vector3 center { get; set; } = center;
    public Vector3 extents { get; set; } = size * 0.5f;
    public Vector3 size => extents * 2f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    public void SetMinMax(Vector3 min, Vector3 max) => (extents, center) = ((max - min) * 0.5f, (max + min) * 0.5f);
    public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
    public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
}

public struct LayerMask
{
    public int value { get; set; }
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int mask) => new() { value = mask };
}
