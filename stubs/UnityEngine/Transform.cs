// Stand-in for Unity's Transform (UnityEngine); not Unity's code.
// AddComponent of a Transform subtype (RectTransform) replaces the
// object's Transform, keeping pose, parent and children. Instantiate copies a subtype's own fields.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal readonly List<Transform> children = new();
    Transform parentTransform;
    Vector3 localPos, scale = Vector3.one;
    Quaternion localRot = Quaternion.identity;

    protected internal Transform() { }

    internal void Adopt(Transform old)
    {
        CopyPose(old);
        parentTransform = old.parentTransform;
        if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
        children.AddRange(old.children);
        children.ForEach(c => c.parentTransform = this);
        old.children.Clear();
        old.destroyed = true;
    }

    internal void CopyPose(Transform from) => (localPos, localRot, scale) = (from.localPos, from.localRot, from.scale);
    internal List<Component> Tree() => go.components.Concat(children.SelectMany(c => c.Tree())).ToList();

    public Transform parent { get => parentTransform; set => SetParent(value); }
    public Transform root => parentTransform?.root ?? this;
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws a
    /// UnityException saying the transform child is out of bounds.
    /// </summary>
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Walks a copy, so children moved or destroyed in the loop are still visited, while Unity's
    /// enumerator reads the live children by index.
    /// </summary>
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        if (ReferenceEquals(p, parentTransform)) return;
        Vector3 pos = position, lossy = lossyScale;
        Quaternion rot = rotation;
        parentTransform?.children.Remove(this);
        parentTransform = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            scale = Div(lossy, p?.lossyScale ?? Vector3.one);
        }
        go?.Refresh();
    }

    static float Div(float a, float b) => b == 0f ? 0f : a / b;
    static Vector3 Div(Vector3 a, Vector3 b) => new(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

    public Vector3 localPosition { get => localPos; set => localPos = value; }
    public Quaternion localRotation { get => localRot; set => localRot = value.normalized; }
    public Vector3 localScale { get => scale; set => scale = value; }
    public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
    public Vector3 position
    {
        get => parentTransform?.TransformPoint(localPos) ?? localPos;
        set => localPos = parentTransform?.InverseTransformPoint(value) ?? value;
    }
    public Quaternion rotation
    {
        get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
        set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => parentTransform is null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition, Vector3? worldUp = null)
    {
        var dir = worldPosition - position;
        if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp ?? Vector3.up);
    }
    public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);

    public Vector3 TransformPoint(Vector3 p)
    {
        var v = localPos + localRot * Vector3.Scale(scale, p);
        return parentTransform?.TransformPoint(v) ?? v;
    }
    public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(localRot) * ((parentTransform?.InverseTransformPoint(p) ?? p) - localPos), scale);
}
