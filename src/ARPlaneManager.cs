/*
 * Keeps one ARPlaneObject per ARKit plane anchor, keyed by anchor identifier, and raises
 * OnPlaneAdded, OnPlaneUpdated and OnPlaneRemoved for other components. Adds and updates are
 * applied only while the last frame's tracking reason is None; removals are always applied. An
 * update for an unknown anchor creates its plane, so anchors skipped during limited tracking
 * appear later. Initialize must run before lookups, since it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.iOS;

public class ARPlaneManager : MonoBehaviour {
    public System.Action<ARPlaneObject> OnPlaneAdded, OnPlaneUpdated, OnPlaneRemoved;

    [SerializeField] private ARPlaneObject planePrefabPre15;
    [SerializeField] private ARPlaneObject planePrefabPost15;

    private Dictionary<string, ARPlaneObject> planesInGame;
    /// <summary>
    /// Refreshed from every AR frame and read by the add and update handlers.
    /// </summary>
    private ARTrackingStateReason currentState;
    private bool isVisible = true;

    public void Initialize() {
        planesInGame = new Dictionary<string, ARPlaneObject>();
        UnityARSessionNativeInterface.ARAnchorAddedEvent += OnAnchorAdded;
        UnityARSessionNativeInterface.ARAnchorUpdatedEvent += OnAnchorUpdated;
        UnityARSessionNativeInterface.ARAnchorRemovedEvent += OnAnchorRemoved;
        UnityARSessionNativeInterface.ARFrameUpdatedEvent += FrameUpdate;
    }

    private void OnDestroy() {
        UnityARSessionNativeInterface.ARAnchorAddedEvent -= OnAnchorAdded;
        UnityARSessionNativeInterface.ARAnchorUpdatedEvent -= OnAnchorUpdated;
        UnityARSessionNativeInterface.ARAnchorRemovedEvent -= OnAnchorRemoved;
        UnityARSessionNativeInterface.ARFrameUpdatedEvent -= FrameUpdate;
    }

    private void FrameUpdate(UnityARCamera cam) {
        currentState = cam.trackingReason;
    }

    /// <summary>
    /// Null or empty ids and unknown ids give null.
    /// </summary>
    public ARPlaneObject GetPlane(string id) {
        ARPlaneObject plane = null;
        if (!string.IsNullOrEmpty(id)) {
            planesInGame.TryGetValue(id, out plane);
        }

        return plane;
    }

    public void ShowPlanesHint() {
        foreach (var plane in planesInGame.Values) {
            plane.ShowHint();
        }
    }

    /// <summary>
    /// A maxDistance of zero or less means no filter; distance is measured to each plane's
    /// transform, and null is returned when none qualify.
    /// </summary>
    public ARPlaneObject GetRandomPlane(Vector3 currentPos, float maxDistance = -1f) {
        var planes = new List<ARPlaneObject>(planesInGame.Values);
        if (maxDistance > 0) {
            planes = planes.FindAll(plane => {
                var dist = Vector3.Distance(plane.transform.position, currentPos);
                return dist < maxDistance;
            });
        }

        return planes.Count > 0 ? planes[Random.Range(0, planes.Count)] : null;
    }

    /// <summary>
    /// The flag is also applied to planes created later.
    /// </summary>
    public void TogglePlaneVisuals(bool enabled) {
        if (isVisible == enabled) {
            return;
        }

        foreach (var plane in planesInGame.Values) {
            plane.ToggleVisual(enabled);
        }

        isVisible = enabled;
    }

    /// <summary>
    /// Destroys without raising OnPlaneRemoved.
    /// </summary>
    public void DestroyAllPlanes() {
        foreach (var plane in planesInGame.Values) {
            plane.Destroy();
        }

        planesInGame.Clear();
    }

    private void OnAnchorAdded(ARPlaneAnchor arPlaneAnchor) {
        if (currentState == ARTrackingStateReason.ARTrackingStateReasonNone) {
            CreatePlaneFromAnchor(arPlaneAnchor);
        }
    }

    private void OnAnchorUpdated(ARPlaneAnchor arPlaneAnchor) {
        if (currentState == ARTrackingStateReason.ARTrackingStateReasonNone) {
            UpdateExistingPlane(arPlaneAnchor);
        }
    }

    private void OnAnchorRemoved(ARPlaneAnchor arPlaneAnchor) {
        RemoveAnchor(arPlaneAnchor);
    }

    private void CreatePlaneFromAnchor(ARPlaneAnchor arPlaneAnchor) {
        // Planes use the post-1.5 prefab only when ARKit 1.5 is supported.
        var plane = !UnityARSessionNativeInterface.IsARKit_1_5_Supported()
            ? Instantiate(planePrefabPre15)
            : Instantiate(planePrefabPost15);
        plane.InitializeMesh(arPlaneAnchor);
        plane.ToggleVisual(isVisible);
        // Dictionary.Add throws if the identifier is already present.
        planesInGame.Add(arPlaneAnchor.identifier, plane);
        var version = !UnityARSessionNativeInterface.IsARKit_1_5_Supported() ? "PRE 1.5 " : "POST 1.5 ";
        Debug.Log("ADDING PLANE FOR " + version + arPlaneAnchor.identifier);

        if (OnPlaneAdded != null) {
            OnPlaneAdded(plane);
        }
    }

    private void UpdateExistingPlane(ARPlaneAnchor arPlaneAnchor) {
        ARPlaneObject plane = null;
        if (planesInGame.TryGetValue(arPlaneAnchor.identifier, out plane)) {
            plane.UpdatePlane(arPlaneAnchor);
            if (OnPlaneUpdated != null) {
                OnPlaneUpdated(plane);
            }
        }
        else {
            CreatePlaneFromAnchor(arPlaneAnchor);
        }
    }

    /// <summary>
    /// The entry is removed before listeners hear of it, and the object is destroyed only after
    /// they run.
    /// </summary>
    private void RemoveAnchor(ARPlaneAnchor arPlaneAnchor) {
        ARPlaneObject plane = null;
        if (planesInGame.TryGetValue(arPlaneAnchor.identifier, out plane)) {
            planesInGame.Remove(arPlaneAnchor.identifier);
            if (OnPlaneRemoved != null) {
                OnPlaneRemoved(plane);
            }

            plane.Destroy();
        }
    }
}
