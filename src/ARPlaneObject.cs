/*
 * Base visual for one detected plane, holding its anchor, id, last position change and spawned
 * decor. The virtual hooks do nothing here, and the geometry queries return the transform position
 * until a subclass overrides them. Decor objects are not parented, so ToggleVisual and Destroy
 * handle them one by one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.iOS;

public class ARPlaneObject : MonoBehaviour {
    [SerializeField] private GameObject decorPrefab;

    private List<GameObject> decors = new List<GameObject>();
    protected ARPlaneAnchor anchor;

    public ARPlaneAnchor Anchor {
        get { return anchor; }
    }

    public string ID {
        get { return id; }
    }

    public Vector3 UpdatePositionDelta {
        get { return updatePositionDelta; }
    }

    protected int decorCount;
    protected string id;
    /// <summary>
    /// Exposed so the movement manager can move the character with the plane; only subclasses set
    /// it.
    /// </summary>
    protected Vector3 updatePositionDelta;


    public virtual void InitializeMesh(ARPlaneAnchor arPlaneAnchor) {
        id = arPlaneAnchor.identifier;
        anchor = arPlaneAnchor;
        name = arPlaneAnchor.identifier;
        UpdatePlane(arPlaneAnchor);
    }

    public virtual void UpdatePlane(ARPlaneAnchor arPlaneAnchor) {
    }

    public virtual Vector3 GetRandomPosInPlane() {
        return transform.position;
    }

    public void ToggleVisual(bool enabled) {
        gameObject.SetActive(enabled);
        foreach (var decor in decors) {
            decor.SetActive(enabled);
        }
    }

    public virtual void ShowHint() {
    }

    protected void AddDecorOnPosition(Vector3 pos) {
        var obj = Instantiate(decorPrefab);
        obj.transform.position = pos;
        obj.transform.localScale = Vector3.one * 0.2f;
        // The int Range overload gives a whole-degree yaw from 0 to 179.
        obj.transform.eulerAngles = new Vector3(0, Random.Range(0, 180), 0);
        decorCount++;
        decors.Add(obj);
    }

    public virtual void Destroy() {
        foreach (var decor in decors) {
            // Decor is destroyed separately because it is not a child of the plane.
            Destroy(decor);
        }

        Destroy(gameObject);
    }

    public virtual Vector3 ClosestPointOnPlane(Vector3 targetPos) {
        return transform.position;
    }
}
