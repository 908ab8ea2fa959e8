// Stand-in for Unity's GameObject (UnityEngine); not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    internal bool active = true;
    Transform t;

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        components.Add(t = new Transform { go = this });
        all.Add(this);
    }

    public Transform transform => t;
    /// <summary>
    /// Any string is accepted as a tag in this stub, while Unity throws a UnityException when the
    /// tag is not defined in the project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    /// <summary>
    /// Any int is stored in this stub, while Unity rejects a layer outside 0 to 31 with an error.
    /// </summary>
    public int layer { get; set; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (t.parent is null || t.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value) return;
        active = value;
        Refresh();
    }

    internal void Refresh()
    {
        if (destroyed) return;
        bool on = activeInHierarchy;
        foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) if (on) mb.Wake(); else mb.Sleep();
        foreach (var child in t.children.ToArray()) child.gameObject.Refresh();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (type == t.GetType()) return t;
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        if (c is Transform nt) { nt.Adopt(t); return components[0] = t = nt; }
        components.Add(c);
        if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).ToArray();
    IEnumerable<T> InChildren<T>(bool inactive) => !inactive && !activeInHierarchy ? Enumerable.Empty<T>()
        : components.OfType<T>().Concat(t.children.SelectMany(c => c.gameObject.InChildren<T>(inactive)));
    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        for (var p = t; p is not null; p = p.parent)
            if (includeInactive || p.gameObject.activeInHierarchy)
                foreach (var c in p.gameObject.components) if (c is T found) return found;
        return default;
    }

    // On every MonoBehaviour of an active object, disabled ones too.
    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy) return;
        foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) Messages.Call(mb, methodName, value == null ? [] : [value]);
    }

    /// <summary>
    /// An undefined tag just gives an empty array in this stub, while Unity throws a UnityException
    /// for it.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

    internal static void DestroySceneObjects()
    {
        foreach (var g in all.ToArray()) if (g.t.parent is null && !g.dontDestroyOnLoad) g.DestroyNow();
    }

    internal override void DestroyNow()
    {
        if (destroyed) return;
        var tree = t.Tree();
        foreach (var c in tree) c.DestroyNow();
        foreach (var c in tree) c.destroyed = c.go.destroyed = true;
        all.RemoveAll(g => g.destroyed);
        t.SetParent(null, false);
    }
}
