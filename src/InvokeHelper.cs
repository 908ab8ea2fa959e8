using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay in scaled time, on the engine's frames.
/// </summary>
public class InvokeHelper : MonoBehaviour
{
	public void Invoke(Action action, float delaySeconds)
	{
		StartCoroutine(InvokeAfter(action, delaySeconds));
	}

	private IEnumerator InvokeAfter(Action action, float delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		action();
	}
}
