using UnityEngine;

/// <summary>
/// Owns the AR session's camera, plane manager and hit-test input. The plane manager starts
/// tracking before the first frame.
/// </summary>
public class ARSessionManager : MonoBehaviour {
    [SerializeField] private ARPlaneManager planeManager;
    [SerializeField] private Camera arCamera;

    private ARInputManager inputManager = new ARInputManager();

    public ARPlaneManager PlaneManager {
        get { return planeManager; }
    }

    public Camera Camera {
        get { return arCamera; }
    }

    public ARInputManager InputManager {
        get { return inputManager; }
    }

    private void Start() {
        planeManager.Initialize();
    }
}
