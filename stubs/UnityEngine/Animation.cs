// Stand-in for Unity's legacy Animation (clips by time, with events), AnimationCurve, Animator (records the state); not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class AnimationEvent
{
    public float time;
    public string functionName;
}

// No curves: it lasts until its last event.
public class AnimationClip : Object
{
    public AnimationEvent[] events = new AnimationEvent[0];
    public float length => events.Select(e => e.time).Append(0f).Max();
    public void AddEvent(AnimationEvent evt) => events = events.Append(evt).ToArray();
}

public class AnimationState
{
    internal float fired = -1; // events up to this time have fired
    public AnimationClip clip { get; internal set; }
    public string name { get; internal set; }
    public float time;
    public float speed = 1;
    public bool enabled;
    public float length => clip.length;
}

// Instantiate copies engine components' fields as they are: a clone (new instance id) copies on first use.
internal static class Owned
{
    internal static T Get<T>(ref T value, ref int owner, int id, Func<T, T> copy) { if (owner != id) { value = copy(value); owner = id; } return value; }
}

public class Animation : Behaviour, IEnumerable
{
    List<AnimationState> list; int owner;
    List<AnimationState> states => Owned.Get(ref list, ref owner, GetInstanceID(), l => l?.Select(s => new AnimationState { clip = s.clip, name = s.name }).ToList() ?? new List<AnimationState>());
    public AnimationClip clip; // the default clip, listed under its name
    public IEnumerator GetEnumerator() { _ = this[clip?.name]; return states.ToList().GetEnumerator(); }

    public AnimationState this[string name]
    {
        get
        {
            if (clip != null && clip.name == name && !states.Exists(s => s.name == name)) AddClip(clip, name);
            return states.Find(s => s.name == name);
        }
    }

    public void AddClip(AnimationClip clip, string newName)
    {
        states.RemoveAll(s => s.name == newName);
        states.Add(new AnimationState { clip = clip, name = newName, });
    }

    public bool Play() => clip != null && Play(clip.name);

    // Stops the others; a state already playing keeps its time.
    public bool Play(string animation)
    {
        var st = this[animation];
        if (st == null || !isActiveAndEnabled) return false;
        foreach (var s in states) if (s != st) Stop(s);
        st.enabled = true;
        return true;
    }

    static void Stop(AnimationState s) { s.enabled = false; s.time = 0; s.fired = -1; }

    // Applies the current pose: there are no curves, and no event fires.
    public void Sample() { }

    internal static void AdvanceAll(float dt)
    {
        foreach (var a in FindObjectsOfType<Animation>().Where(a => a.isActiveAndEnabled))
            foreach (var s in a.states.ToArray().Where(s => s.enabled))
            {
                float len = s.length;
                s.time += dt * s.speed;
                if (a.Fire(s, Math.Min(s.time, len)) && s.time >= len) Stop(s);
            }
    }

    // Sends each event in (fired, upTo] once; false if a receiver stopped, restarted or destroyed it.
    bool Fire(AnimationState s, float upTo)
    {
        foreach (var e in s.clip.events.Where(e => e.time > s.fired && e.time <= upTo).OrderBy(e => e.time))
        {
            s.fired = e.time;
            gameObject.SendMessage(e.functionName);
            if (this == null || !s.enabled || s.fired != e.time) return false;
        }
        s.fired = Math.Max(s.fired, upTo);
        return true;
    }
}

[Serializable]
public struct Keyframe
{
    public float time, value, inTangent, outTangent;
    public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
}

[Serializable]
public class AnimationCurve
{
    Keyframe[] k = new Keyframe[0];
    public AnimationCurve(params Keyframe[] keys) => this.keys = keys;
    public Keyframe[] keys { get => k.ToArray(); set => k = (value ?? k).OrderBy(x => x.time).ToArray(); }

    // Clamped outside the keys; cubic Hermite between them (an infinite tangent holds the value).
    public float Evaluate(float time)
    {
        if (k.Length == 0) return 0;
        int i = Array.FindLastIndex(k, x => x.time <= time);
        if (i < 0) return k[0].value;
        if (i == k.Length - 1) return k[i].value;
        Keyframe a = k[i], b = k[i + 1];
        float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
        if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
        return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (3 * t2 - 2 * t3) * b.value + (t3 - t2) * dt * b.inTangent;
    }
}

public class RuntimeAnimatorController : Object { }

public struct AnimatorStateInfo
{
    internal string state;
    public bool IsName(string name) => state == name;
}

// Records the state played; no state machine.
public class Animator : Behaviour
{
    string state;
    public RuntimeAnimatorController runtimeAnimatorController;
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
}
