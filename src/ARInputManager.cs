using UnityEngine;
using UnityEngine.XR.iOS;

/// <summary>
/// Hit-tests normalized screen points against the planes the ARKit session tracks.
/// </summary>
public class ARInputManager {
    /// <summary>
    /// Takes the first hit of the given result type: its world position, rotation and plane anchor
    /// identifier. Returns false, with zeroed outputs, when nothing is hit.
    /// </summary>
    public bool HitTestWithResultType(ARPoint point, ARHitTestResultType resultType, out Vector3 hitPos,
        out Quaternion hitRot, out string hitId) {
        var hitResults = UnityARSessionNativeInterface.GetARSessionNativeInterface().HitTest(point, resultType);
        foreach (var hitResult in hitResults) {
            if (hitResult.type == resultType) {
                hitPos = hitResult.position;
                hitRot = hitResult.rotation;
                hitId = hitResult.anchorIdentifier;
                return true;
            }
        }

        hitPos = Vector3.zero;
        hitRot = Quaternion.identity;
        hitId = string.Empty;
        return false;
    }
}
