/*
 * Fires named groups of UnityEvents set up in the inspector, for example when an animation event
 * passes a string. Each entry whose name matches has its event invoked, in array order.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class AnimationAction
{

    [Serializable]
    public class ActionEvent : UnityEvent { }
    
    public string name;
    public ActionEvent actionEvent = new ActionEvent();

    public void InvokeAnimationAction()
    {
        actionEvent.Invoke();
    }

}

public class AnimationActions : MonoBehaviour
{
    public AnimationAction[] events;


    public void InvokeAnimationAction(string name)
    {
        if (events == null) return;
        if (events.Length == 0) { return; }

        for (int i = 0; i < events.Length; i++)
        {
            if (events[i] == null || events[i].actionEvent == null) continue;
            // Matching is exact and case-sensitive, and every matching entry fires.
            if (events[i].name != name) { continue; }

            events[i].InvokeAnimationAction();
        }
    }
}
