/*
 * Moves this object by per-frame offsets from a Scroller built from the camera's visible world
 * rectangle and the object's BoxCollider bounds. Mouse button 0 presses and releases are sent as
 * touch and untouch, and every frame the pointer's world position goes to DoUpdate, so Start must
 * create the Scroller before Update runs.
 */
using UnityEngine;

namespace ZenvoRix {
    public class ColliderScroller : MonoBehaviour {
        [SerializeField]
        private Camera _camera;

        private Scroller _scroller;

        private void Start() {
            _scroller = new Scroller(GetScreenBounds(), GetComponent<BoxCollider>().bounds, 30f, 30f);
        }

        private Bounds GetScreenBounds() {
            var bottomLeft = _camera.ViewportToWorldPoint(Vector3.zero);
            // Each corner takes the object's z so the screen bounds lie in the object's plane.
            bottomLeft.z = transform.position.z;
            var topLeft = _camera.ViewportToWorldPoint(Vector3.up);
            topLeft.z = transform.position.z;
            var topRight = _camera.ViewportToWorldPoint(Vector3.up + Vector3.right);
            topRight.z = transform.position.z;
            var bottomRight = _camera.ViewportToWorldPoint(Vector3.right);
            bottomRight.z = transform.position.z;

            // The centre is the midpoint of the diagonal; the width comes from the bottom edge and
            // the height from the right edge.
            return new Bounds((bottomLeft + topRight) / 2,
                new Vector3((bottomRight - bottomLeft).x, (topRight - bottomRight).y, 0));
        }

        private void Update() {
            if (Input.GetMouseButtonDown(0)) {
                _scroller.DoTouch(GetWorldPosition(Input.mousePosition));
            } else if (Input.GetMouseButtonUp(0)) {
                _scroller.DoUntouch();
            }

            // DoUpdate runs every frame, touched or not; its Vector2 becomes a Vector3 with z 0,
            // so only x and y change.
            transform.position += (Vector3) _scroller.DoUpdate(GetWorldPosition(Input.mousePosition), Time.smoothDeltaTime);
            
        }

        private Vector3 GetWorldPosition(Vector2 mousePosition) {
            var position = _camera.ScreenToWorldPoint(mousePosition);
            // The z is replaced so pointer positions share the plane of the screen bounds.
            position.z = transform.position.z;
            return position;
        }
    }
}
