// Stand-in for Unity's Component, Behaviour, MonoBehaviour, ScriptableObject (UnityEngine); not Unity's code.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go.name; set => go.name = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

    internal override void DestroyNow()
    {
        // Destroying a Transform is silently ignored here, while Unity refuses it with a logged
        // error.
        if (destroyed || this is Transform) return;
        if (this is MonoBehaviour mb)
        {
            mb.Sleep();
            if (mb.awoken) Messages.Call(mb, "OnDestroy");
            Coroutine.StopAll(mb);
        }
        go.components.Remove(this);
        destroyed = true;
    }
}

public class Behaviour : Component
{
    internal bool isEnabled = true;
    public bool enabled
    {
        get => isEnabled;
        set
        {
            if (isEnabled == value) return;
            isEnabled = value;
            if (this is MonoBehaviour mb && go.activeInHierarchy) { if (value) mb.Wake(); else mb.Sleep(); }
        }
    }
    public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started, onEnableCalled;

    internal void Wake()
    {
        if (!awoken) { awoken = true; Messages.Call(this, "Awake"); }
        if (isEnabled && !onEnableCalled && !destroyed && go.activeInHierarchy) { onEnableCalled = true; Messages.Call(this, "OnEnable"); }
    }

    internal void Sleep()
    {
        if (!onEnableCalled) return;
        onEnableCalled = false;
        Messages.Call(this, "OnDisable");
    }

    // Runs at once up to the first yield; null on an inactive object.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (go.activeInHierarchy) return new Coroutine(this, routine);
        Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
        return null;
    }
    public void StopCoroutine(Coroutine routine) => routine?.Stop();
}

/// <summary>
/// No Awake, OnEnable or other message reaches it here, unlike Unity's ScriptableObject, which gets
/// them on creation.
/// </summary>
public class ScriptableObject : Object { }

// Messages by name, private ones too; exceptions go to EngineHost.Report.
internal static class Messages
{
    static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> cache = new();

    internal static MethodInfo Find(Type type, string name, int argCount) => cache.GetOrAdd((type, name, argCount), k =>
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
        {
            var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name);
            var found = ms.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (found != null) return found;
        }
        return null;
    });

    internal static bool Call(object target, string name, params object[] args)
    {
        var m = Find(target.GetType(), name, args.Length);
        if (m == null) return false;
        try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
        catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
        return true;
    }
}
