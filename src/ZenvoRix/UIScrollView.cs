/*
 * Scrolls a UI container horizontally inside a viewport by feeding screen-space pointer x
 * positions, with y fixed at 0, into a Scroller whose bounds are the viewport and container
 * rectangles in screen pixels. Begin drag records the pointer id and touches the Scroller, and end
 * drag untouches it. Each frame Update reads that pointer while dragging, takes the offset from
 * DoUpdate, and turns pixels into canvas units with the screen ratio and the scaling factors from
 * ConsiderCanvasScaler before adding it to anchoredPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenvoRix {
    public class UIScrollView : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {
        [SerializeField]
        private RectTransform _viewport;

        [SerializeField]
        private RectTransform _container;

        [SerializeField]
        private Camera _camera;

        private Vector2 _screenRatio;
        private float _widthScalingFactor;
        private float _heightScalingFactor;

        private bool _dragging;
        private int _touchId;

        private Scroller _scroller;

        public void Start() {
            _scroller = new Scroller(ConvertRectToBound(_viewport, _camera), ConvertRectToBound(_container, _camera), 2000f, 300f);
            ConsiderCanvasScaler();
        }

        private void ConsiderCanvasScaler() {
            var canvasScaler = _viewport.GetComponentInParent<CanvasScaler>();

            // Pixels to reference units per axis: a 1080x1920 reference on a 540x960 screen gives
            // (2, 2).
            _screenRatio = new Vector2(canvasScaler.referenceResolution.x / Screen.width,
                canvasScaler.referenceResolution.y / Screen.height);

            float matchedResolutionRatio;

            matchedResolutionRatio = canvasScaler.referenceResolution.x / canvasScaler.referenceResolution.y;

            var realScreenRatio = (float) Screen.width / Screen.height;
            // The real aspect ratio over the reference one: a 1080x1920 reference (0.5625) on a
            // 1080x2400 screen (0.45) gives 0.8.
            var aspectRatioScale = realScreenRatio / matchedResolutionRatio;

            // When matching height, the x ratio alone misses the canvas scale; in the example
            // above, x ratio 1 times 0.8 gives 0.8 units per pixel, the inverse of the canvas
            // scale 2400/1920 = 1.25.
            if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 1)) {
                _widthScalingFactor = aspectRatioScale;
                _heightScalingFactor = 1;
            } else if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 0)) {
                _widthScalingFactor = 1;
                _heightScalingFactor = 1 / aspectRatioScale;
            } else {
                Debug.LogError(
                    "ScrollView only support canvas scaler with Scale With Screen Size option and matchWidthOrHeight set to 0 or 1.");
            }
        }

        public void OnBeginDrag(PointerEventData eventData) {
            _dragging = true;
            _touchId = eventData.pointerId;

            Vector2 position;

            if (!Application.isEditor) {
                // Outside the editor pointerId is the finger id of the touch, not its index.
                position = System.Array.Find(Input.touches, t => t.fingerId == _touchId).position;
            } else {
                position = Input.mousePosition;
            }

            // Only x is passed, so the Scroller sees purely horizontal motion.
            _scroller.DoTouch(new Vector2(position.x, 0));
        }

        public void OnEndDrag(PointerEventData eventData) {
            _dragging = false;
            _scroller.DoUntouch();
        }

        /// <summary>
        /// The event system picks a drag target by looking for an IDragHandler, so this empty
        /// method lets OnBeginDrag and OnEndDrag be called.
        /// </summary>
        public void OnDrag(PointerEventData eventData) {
        }

        public void Update() {
            var position = Vector2.zero;
            if (_dragging) {
                if (!Application.isEditor) {
                    // If the finger is no longer among the touches, Find returns a default Touch
                    // whose position is zero.
                    position = System.Array.Find(Input.touches, t => t.fingerId == _touchId).position;
                } else {
                    position = Input.mousePosition;
                }
            }
            
            // DoUpdate runs every frame, so the Scroller gets zero as the position while not
            // dragging.
            var diff = _scroller.DoUpdate(new Vector2(position.x, 0), Time.smoothDeltaTime);
            // The offset is in screen pixels; each axis is scaled to canvas units before moving
            // the container.
            _container.anchoredPosition +=
                new Vector2(diff.x * _screenRatio.x * _widthScalingFactor, diff.y * _screenRatio.y
                                                                       * _heightScalingFactor);
        }

        private static Bounds ConvertRectToBound(RectTransform rectTransform, Camera camera) {
            var corners = new Vector3[4];
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, the order read
            // below.
            rectTransform.GetWorldCorners(corners);
            for (var i = 0; i < corners.Length; i++) {
                corners[i] = camera.WorldToScreenPoint(corners[i]);
            }

            var bottomLeft = corners[0];
            var topLeft = corners[1];
            var topRight = corners[2];
            var bottomRight = corners[3];

            var center = (bottomLeft + topRight) / 2;
            // Edge lengths come from vector magnitudes, and depth is 0 because only the screen
            // plane matters.
            var size = new Vector3((bottomRight - bottomLeft).magnitude
                , (topLeft - bottomLeft).magnitude, 0);

            return new Bounds(center, size);
        }
    }
}
