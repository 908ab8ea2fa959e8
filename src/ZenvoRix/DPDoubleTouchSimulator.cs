/*
 * Simulates a second touch in the editor by mirroring the mouse around the point where left Alt
 * was pressed, so two-finger gestures can be tried with one mouse. On each frame that Alt is held,
 * Update builds the mirrored position, derives a touch phase from the left mouse button, and
 * passes the touch to DPInput.Instance.HandleFakeTouch. When Alt is released, it sends the touch
 * once more with phase Ended. OnDrawGizmos shows the real and the mirrored points while the fake
 * touch is moving or stationary.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDoubleTouchSimulator : MonoBehaviour 
    {
        /// <summary>
        /// Used both as the gizmo sphere radius and as the sphere's depth beyond the camera's near
        /// clip plane.
        /// </summary>
        [Range(0f, 1f)]
        public float radius = 0.004f;

        /// <summary>
        /// Created only in the editor, with ID -2 and phase Ended; its fields are overwritten and
        /// resent on every frame that Alt is held.
        /// </summary>
        private DPTouch secondTouch;

        private Vector2 startPosition = Vector2.zero;

        private Vector2 currentPosition = Vector2.zero;

        private bool isAltPressed = false;

        private void Start()
        {
            if (Application.isEditor)
            {
                // Keeps the simulator alive across scene loads.
                DontDestroyOnLoad(gameObject);

                secondTouch = new DPTouch(-2, TouchPhase.Ended, currentPosition, Vector2.zero, Time.deltaTime, false, true);
            }

            if (Camera.main == null)
            {
                Debug.LogWarning("to work with DPDoubleTouchSimulator you need to have the main camera with the main camera tag");
            }
        }

        private void OnDrawGizmos()
        {
            if (Application.isPlaying && Camera.main != null)
            {
                if (secondTouch.touchPhase == TouchPhase.Moved || secondTouch.touchPhase == TouchPhase.Stationary)
                {
                    Gizmos.color = Color.blue;
                    // The blue sphere marks the real mouse and the red one the mirrored touch;
                    // both are placed radius beyond the near clip plane.
                    Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(currentPosition.x, currentPosition.y, Camera.main.nearClipPlane + radius));
                    Gizmos.DrawSphere(worldPoint, radius);

                    Gizmos.color = Color.red;
                    worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(secondTouch.touchPosition.x, secondTouch.touchPosition.y, Camera.main.nearClipPlane + radius));
                    Gizmos.DrawSphere(worldPoint, radius);
                }
            }
        }

        private void Update()
        {
            if (Application.isEditor)
            {
                currentPosition = Input.mousePosition;

                // The frame Alt goes down only records the mirror centre, and no touch is sent
                // until the next frame.
                if (Input.GetKeyDown(KeyCode.LeftAlt))
                {
                    startPosition = currentPosition;
                }
                else if (Input.GetKey(KeyCode.LeftAlt))
                {
                    // Point reflection through startPosition: a start of (100, 100) and a mouse at
                    // (130, 120) give (70, 80).
                    Vector2 position = (2 * startPosition - currentPosition);

                    // The delta is measured against the position stored on the previously sent
                    // frame.
                    secondTouch.deltaPosition = position - secondTouch.touchPosition;
                    secondTouch.touchPosition = position;
                    secondTouch.deltaTime = Time.deltaTime;

                    // Holding Alt without the mouse button still reports Moved.
                    TouchPhase phase = TouchPhase.Moved;

                    if (Input.GetMouseButtonDown(0))
                    {
                        phase = TouchPhase.Began; // Finger down
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        phase = secondTouch.deltaPosition.sqrMagnitude > Mathf.Epsilon ? TouchPhase.Moved : TouchPhase.Stationary; // Finger moved or stationary
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        phase = TouchPhase.Ended; // Finger lifted
                    }


                    secondTouch.touchPhase = phase;
                    DPInput.Instance.HandleFakeTouch(secondTouch);
                }
                else if (Input.GetKeyUp(KeyCode.LeftAlt))
                {
                    // Releasing Alt ends the fake touch even if the mouse button is still held.
                    secondTouch.touchPhase = TouchPhase.Ended;
                    DPInput.Instance.HandleFakeTouch(secondTouch);
                }
            }
        }
    }
}
