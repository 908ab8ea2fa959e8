/*
 * Finds a placement spot by hit-testing the screen centre against existing AR planes every frame
 * while placing, moving a marker there and reporting each hit through OnPlacementFound. A touch
 * outside UI, while a hit is held, ends placing and reports it through OnPlacementSelected.
 * PlaceObject can first try an immediate hit that fires both callbacks without showing the marker.
 * With progress shown, the frame event feeds the point-cloud count to the scanning UI. Initialize
 * must run first so touches are heard.
 */
using System;
using ZenvoRix;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.iOS;
using SVGImporter;

public class ARPlacementManager : MonoBehaviour {
    public static ARPlacementManager Current { get; private set; }

    [SerializeField] private Transform placementTransform;
    [SerializeField] private SVGRenderer placementIcon;
    [SerializeField] private ARSessionManager arSessionManager;
    [SerializeField] private ARSceneUI arUI;

    /// <summary>
    /// Tried in this order; the first type that hits wins.
    /// </summary>
    private static readonly ARHitTestResultType[] arHitTestResultTypes = new[]
    {
        ARHitTestResultType.ARHitTestResultTypeExistingPlaneUsingGeometry,
        ARHitTestResultType.ARHitTestResultTypeExistingPlaneUsingExtent,
    };

    private System.Action<Vector3, string> OnPlacementFound;
    private System.Action<Vector3, string> OnPlacementSelected;

    private string placementName;
    private bool isPlacing;
    private int scanPoints;

    private Vector3 hitPos = Vector3.zero;
    private Quaternion hitRot = Quaternion.identity;
    private string hitId = string.Empty;
    /// <summary>
    /// The screen centre in normalized coordinates.
    /// </summary>
    private ARPoint point = new ARPoint {
        x = 0.5,
        y = 0.5
    };

    public void Initialize() {
        DPInput.Instance.OnTouchDown += OnTouch;
        placementTransform.gameObject.SetActive(false);
    }

    private void Awake() {
        Current = this;
    }

    private void OnDestroy() {
        Current = null;
        DPInput.Instance.OnTouchDown -= OnTouch;
        UnityARSessionNativeInterface.ARFrameUpdatedEvent -= ARUpdate;
        OnPlacementFound = null;
        OnPlacementSelected = null;
    }

    public void PlaceObject(SVGAsset placementIcon, string placementName, bool showProgress, bool tryQuickPlacement,
        Action<Vector3, string> onPlacementFoundCallback, Action<Vector3, string> onPlacementSelectedCallback) {
        this.placementIcon.vectorGraphics = placementIcon;
        this.placementName = placementName;
        OnPlacementFound = onPlacementFoundCallback;
        OnPlacementSelected = onPlacementSelectedCallback;
        // Falls back to frame-by-frame placing only when quick placement is off or finds no plane.
        if (!tryQuickPlacement || !TryQuickPlacement()) {
            if (showProgress) {
                // Removing before adding keeps the handler from being subscribed twice.
                UnityARSessionNativeInterface.ARFrameUpdatedEvent -= ARUpdate;
                UnityARSessionNativeInterface.ARFrameUpdatedEvent += ARUpdate;
            }

            isPlacing = true;
        }
    }

    /// <summary>
    /// Leaves both callbacks set; the next PlaceObject replaces them.
    /// </summary>
    public void CancelPlacement() {
        isPlacing = false;
        hitId = string.Empty;
        hitPos = Vector3.zero;
        UnityARSessionNativeInterface.ARFrameUpdatedEvent -= ARUpdate;
        arUI.ToggleARScanningInstructions(false);
        arUI.ToggleARPlacementInstructions(false, string.Empty);
        arUI.UpdateScanningPoints(-1);
        placementTransform.gameObject.SetActive(false);
    }

    private bool TryQuickPlacement() {
        foreach (var type in arHitTestResultTypes) {
            if (arSessionManager.InputManager.HitTestWithResultType(point, type, out hitPos, out hitRot,
                out hitId)) {
                // Both callbacks fire together, so the caller gets found and selected at once.
                if (OnPlacementFound != null) {
                    OnPlacementFound(hitPos, hitId);
                }

                if (OnPlacementSelected != null) {
                    OnPlacementSelected(hitPos, hitId);
                }

                return true;
            }
        }

        return false;
    }

    private void Update() {
        if (isPlacing) {
            foreach (var type in arHitTestResultTypes) {
                if (arSessionManager.InputManager.HitTestWithResultType(point, type, out hitPos, out hitRot,
                    out hitId)) {
                    // The marker stands on the hit and turns toward the camera with its height
                    // flattened.
                    placementTransform.position = hitPos;
                    var camPosition = arSessionManager.Camera.transform.position;
                    camPosition.y = placementTransform.position.y;
                    placementTransform.LookAt(camPosition);
                    placementTransform.gameObject.SetActive(true);
                    arUI.ToggleARScanningInstructions(false);
                    arUI.ToggleARPlacementInstructions(true, placementName);
                    arUI.UpdateScanningPoints(-1);
                    if (OnPlacementFound != null) {
                        OnPlacementFound(hitPos, hitId);
                    }

                    return;
                }
            }

            // hitPos is reset on a miss so OnTouch ignores taps while no plane is under the
            // centre.
            hitPos = Vector3.zero;
            arUI.ToggleARScanningInstructions(true);
            arUI.ToggleARPlacementInstructions(false, string.Empty);
            // Without progress shown, scanPoints keeps its last value.
            arUI.UpdateScanningPoints(scanPoints);
            placementTransform.gameObject.SetActive(false);
        }
    }

    private void ARUpdate(UnityARCamera cam) {
        // Runs only while subscribed by PlaceObject with progress shown.
        scanPoints = cam.pointCloudData.Length;
    }

    private void OnTouch(DPTouch touch) {
        if (touch.isOverUI) {
            return;
        }

        if (hitPos == Vector3.zero) {
            return;
        }

        if (!isPlacing) {
            return;
        }

        arUI.ToggleARScanningInstructions(false);
        arUI.ToggleARPlacementInstructions(false, string.Empty);
        arUI.UpdateScanningPoints(-1);
        placementTransform.gameObject.SetActive(false);
        isPlacing = false;
        // Placing stops before the callback, so a callback that starts a new placement is not
        // undone here.
        UnityARSessionNativeInterface.ARFrameUpdatedEvent -= ARUpdate;
        if (OnPlacementSelected != null) {
            OnPlacementSelected(hitPos, hitId);
        }
    }
}
