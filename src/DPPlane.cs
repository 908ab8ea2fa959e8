/*
 * Defines a bounded rectangle in the local XY plane of its transform, with width along local x and
 * height along local y, and projects rays onto it. The Plane property and Raycast both call
 * TryToRefresh first. That call rebuilds the cached Plane only when position, rotation, width or
 * height has changed, so callers see a plane that matches the current transform. Raycast then
 * clamps the hit back into the rectangle, and the editor gizmo outlines the same rectangle.
 */
using UnityEngine;

public class DPPlane : MonoBehaviour 
{
    [SerializeField]
    private bool alwaysDrawGizmos = false;

    [SerializeField]
    private Color gizmosColor = Color.magenta;

    public float width = 20f;
    public float height = 20f;

    /// <summary>
    /// Cached infinite plane through transform.position with normal transform.forward, rebuilt
    /// lazily by TryToRefresh.
    /// </summary>
    private Plane plane;

    private Vector3 lastCenterPosition;
    private Quaternion lastCenterRotation;
    private float lastWidth;
    private float lastHeight;

    public Plane Plane
    {
        get
        {
            TryToRefresh();

            return plane;
        }
    }

    public Vector3 Raycast(Ray ray)
    {
        TryToRefresh();

        float distance;
        // The bool result of Plane.Raycast is not checked, so every ray yields a point, and the
        // clamp below keeps that point within the rectangle.
        plane.Raycast(ray, out distance);

        var result = ray.GetPoint(distance);
        return ClampToPlane(result);
    }

    /// <summary>
    /// Only one of OnDrawGizmos and OnDrawGizmosSelected draws, depending on alwaysDrawGizmos, so
    /// the outline is never drawn twice.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (alwaysDrawGizmos)
        {
            DrawGizmos();
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (!alwaysDrawGizmos)
        {
            DrawGizmos();
        }
    }

    private void TryToRefresh()
    {
        // The last-values start at their defaults, so with a nonzero width the first call always
        // builds the plane.
        if (transform.position != lastCenterPosition || transform.rotation != lastCenterRotation || width != lastWidth || height != lastHeight)
        {
            lastCenterPosition = transform.position;
            lastCenterRotation = transform.rotation;
            lastWidth = width;
            lastHeight = height;

            plane = new Plane(transform.forward, transform.position);
        }
    }

    private void DrawGizmos()
    {
        Color oldColor = Gizmos.color;
        Gizmos.color = gizmosColor;

        // Corners are computed in local space and passed through TransformPoint, so the outline
        // follows the transform's position, rotation and scale.
        Vector3 firstPoint = transform.TransformPoint(Vector3.left * width / 2 + Vector3.down * height / 2);
        Vector3 secondPoint = transform.TransformPoint(Vector3.left * width / 2 + Vector3.up * height / 2);
        Vector3 thirdPoint = transform.TransformPoint(Vector3.right * width / 2 + Vector3.up * height / 2);
        Vector3 fourthPoint = transform.TransformPoint(Vector3.right * width / 2 + Vector3.down * height / 2);

        Gizmos.DrawLine(firstPoint, secondPoint);
        Gizmos.DrawLine(secondPoint, thirdPoint);
        Gizmos.DrawLine(thirdPoint, fourthPoint);
        Gizmos.DrawLine(fourthPoint, firstPoint);

        // Restores the previous gizmo color so later gizmo drawing is unaffected.
        Gizmos.color = oldColor;
    }

    private Vector3 ClampToPlane(Vector3 hitPoint)
    {
        // Clamping happens in local space, so width and height are scaled by the transform. For
        // example, with width 20 and height 10, a local hit at (13, -7, 0) becomes (10, -5, 0)
        // before it is converted back to world space.
        Vector3 inPlanePosition = transform.InverseTransformPoint(hitPoint);                

        inPlanePosition.x = Mathf.Clamp(inPlanePosition.x, -width / 2, width / 2);
        inPlanePosition.y = Mathf.Clamp(inPlanePosition.y, -height / 2, height / 2);
        
        return transform.TransformPoint(inPlanePosition);
    }
}
