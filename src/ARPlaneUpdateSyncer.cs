using UnityEngine;

/// <summary>
/// Marks an object that already moves with its plane's updates, so ARMovementManager below it
/// does not apply them again.
/// </summary>
public class ARPlaneUpdateSyncer : MonoBehaviour {
}
