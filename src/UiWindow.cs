using System;
using UnityEngine;

/// <summary>
/// A window is shown while its object is active. Close hides it, then calls the onClosed it was
/// opened with, once.
/// </summary>
public class UiWindow : MonoBehaviour
{
    private Action onClosed;

    protected void Open(Action onClosed)
    {
        this.onClosed = onClosed;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        var closed = onClosed;
        onClosed = null;
        closed?.Invoke();
    }
}
