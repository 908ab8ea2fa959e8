using UnityEngine;
using UnityEngine.XR.iOS;

/// <summary>
/// Plane for ARKit 1.5 and later. It follows its anchor: the transform sits on the anchor's centre,
/// turned like the anchor and scaled to its extent, so the plane is the local square of side 1
/// around the origin. updatePositionDelta holds how far the last update moved it.
/// </summary>
public class ARPlaneObjectPost15 : ARPlaneObject {
    private const float hintSeconds = 1.5f;

    [SerializeField] private GameObject hint;

    private float hintTimeLeft;
    private bool placed;

    public override void UpdatePlane(ARPlaneAnchor arPlaneAnchor) {
        anchor = arPlaneAnchor;
        var position = arPlaneAnchor.position + arPlaneAnchor.rotation * arPlaneAnchor.center;
        // The first update places the plane; only later ones move it.
        updatePositionDelta = placed ? position - transform.position : Vector3.zero;
        placed = true;
        transform.position = position;
        transform.rotation = arPlaneAnchor.rotation;
        transform.localScale = new Vector3(arPlaneAnchor.extent.x, 1f, arPlaneAnchor.extent.z);
    }

    public override Vector3 ClosestPointOnPlane(Vector3 targetPos) {
        var local = transform.InverseTransformPoint(targetPos);
        return transform.TransformPoint(new Vector3(Mathf.Clamp(local.x, -0.5f, 0.5f), 0f,
            Mathf.Clamp(local.z, -0.5f, 0.5f)));
    }

    public override Vector3 GetRandomPosInPlane() {
        return transform.TransformPoint(new Vector3(Random.Range(-0.5f, 0.5f), 0f, Random.Range(-0.5f, 0.5f)));
    }

    public override void ShowHint() {
        hint.SetActive(true);
        hintTimeLeft = hintSeconds;
    }

    /// <summary>
    /// The plane is convex, so the straight walk to the target's closest point on it stays on it.
    /// </summary>
    public Vector3[] GetPath(Vector3 from, Vector3 to) {
        return new[] {ClosestPointOnPlane(to)};
    }

    private void Update() {
        if (hintTimeLeft > 0f) {
            hintTimeLeft -= Time.deltaTime;
            if (hintTimeLeft <= 0f) {
                hint.SetActive(false);
            }
        }
    }
}
