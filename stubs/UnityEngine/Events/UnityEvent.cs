// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events); not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

[Serializable]
public class UnityEvent
{
    readonly List<UnityAction> calls = new List<UnityAction>();
    public void AddListener(UnityAction call) { calls.Add(call); }
    public void Invoke() { foreach (var c in calls.ToArray()) c(); }
}
