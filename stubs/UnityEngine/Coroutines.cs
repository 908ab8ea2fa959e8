// Stand-in for Unity's coroutines and yield instructions (UnityEngine); not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class YieldInstruction { }
public sealed class WaitForSeconds(float seconds) : YieldInstruction { internal readonly float seconds = seconds; }

/// <summary>
/// Only isDone is offered; Unity's AsyncOperation also has progress, allowSceneActivation and a
/// completed event.
/// </summary>
public class AsyncOperation : YieldInstruction
{
    public bool isDone { get; private set; }
    internal void Complete() => isDone = true;
}

// A stack of iterators (a yielded IEnumerator runs inside at once).
public sealed class Coroutine : YieldInstruction
{
    internal static readonly List<Coroutine> running = new();
    internal readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new();
    object wait;
    float resumeAt;
    int yieldFrame;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
        running.Add(this);
        Advance();
    }

    internal void Stop() { done = true; running.Remove(this); }
    internal static void StopAll(MonoBehaviour owner) => running.Where(c => ReferenceEquals(c.owner, owner)).ToList().ForEach(c => c.Stop());

    void Advance()
    {
        while (!done && stack.Count > 0)
        {
            var e = stack.Peek();
            try { if (!e.MoveNext()) { stack.Pop(); continue; } }
            catch (Exception ex) { EngineHost.Report(ex); break; }
            if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
            wait = e.Current;
            resumeAt = Time.time + (wait as WaitForSeconds)?.seconds ?? 0f;
            yieldFrame = Time.frameCount;
            return;
        }
        Stop();
    }

    // Never in the frame it yielded; other values wait one frame.
    bool Ready() => Time.frameCount > yieldFrame && wait switch
    {
        WaitForSeconds => Time.time >= resumeAt,
        AsyncOperation op => op.isDone,
        Coroutine c => c.done,
        _ => true,
    };

    // After Update. Coroutines of destroyed or inactive objects end.
    internal static void ResumeAll()
    {
        foreach (var c in running.ToList())
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.Stop();
            else if (!c.done && c.Ready()) c.Advance();
    }
}
