// Stand-in for Unity's Object (UnityEngine); not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable CS0660, CS0661 // Equals by identity

namespace UnityEngine;

public class Object
{
    static int nextId;
    int id = ++nextId;
    string objectName;
    internal bool destroyed, dontDestroyOnLoad;
    internal static readonly List<Object> pending = new();

    public virtual string name { get => objectName ?? ""; set => objectName = value; }
    public int GetInstanceID() => id;

    // A destroyed object equals null and is false.
    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    internal virtual void DestroyNow() => destroyed = true;
    public static void Destroy(Object obj) { if (!Dead(obj)) pending.Add(obj); }
    internal static void DestroyPending()
    {
        var due = pending.ToList();
        pending.Clear();
        foreach (var o in due) if (!Dead(o)) o.DestroyNow();
    }

    public static void DontDestroyOnLoad(Object target)
    {
        // A child object is not rejected: the flag goes on its root, which then survives
        // DestroySceneObjects, while Unity accepts only root GameObjects or components on them and
        // logs a warning otherwise.
        var go = (target as GameObject ?? (target as Component)?.gameObject)?.transform.root.gameObject;
        if (go is not null) go.dontDestroyOnLoad = true;
    }

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g).OfType<T>()).ToArray();
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T Instantiate<T>(T original) where T : Object
    {
        if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var srcGo = original as GameObject ?? ((Component)(Object)original).gameObject;
        var map = new Dictionary<Object, Object>();
        var root = CloneTree(srcGo, map);
        root.name += "(Clone)";
        foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
        foreach (var pair in map) if (pair.Key is GameObject g) ((GameObject)pair.Value).active = g.active;
        root.Refresh();
        return (T)map[original];
    }

    // Built inactive: Awake/OnEnable run once all fields are set.
    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name) { active = false, tag = src.tag, layer = src.layer };
        map[src] = go;
        foreach (var c in src.components) map[c] = go.AddComponent(c.GetType());
        foreach (Transform child in src.transform) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
        return go;
    }

    static readonly Type[] coreTypes = { typeof(GameObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

    // Engine components keep all fields, scripts their serialized ones; references into the original go to the clone.
    static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
    {
        if (from is Transform ft) ((Transform)to).CopyPose(ft);
        if (from is Behaviour fb) ((Behaviour)to).isEnabled = fb.isEnabled;
        for (var t = from.GetType(); !coreTypes.Contains(t); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (t.Assembly == typeof(Object).Assembly || !f.IsInitOnly && (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField))))
                    f.SetValue(to, Remap(f.GetValue(from), map));
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o) return map.GetValueOrDefault(o, o);
        if (value is Array a) { var c = (Array)a.Clone(); for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i); return c; }
        if (value?.GetType() is { IsGenericType: true } t && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var c = (IList)Activator.CreateInstance(t);
            foreach (var e in (IList)value) c.Add(Remap(e, map));
            return c;
        }
        // An instance of a plain [Serializable] class comes back as the same reference, so the
        // original and the clone share it, while Unity's Instantiate copies such serialized fields
        // by value.
        return value;
    }
}
