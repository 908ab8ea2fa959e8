using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenvoRix
{
    /// <summary>
    /// Single persistent source of DPTouch objects: each frame it turns Input's touches (and in the
    /// editor the left mouse button, as the first touch) into pooled DPTouch objects, which stay the
    /// same object from Began to Ended and are Reset after OnTouchUp.
    /// </summary>
    public class DPInput : MonoBehaviour
    {
        /// <summary>
        /// The mouse uses the pointer id the EventSystem gives the left mouse button.
        /// </summary>
        public const int mouseFingerId = -1;

        private static DPInput instance;

        private readonly List<DPTouch> touches = new List<DPTouch>();
        private readonly Stack<DPTouch> pool = new Stack<DPTouch>();
        private readonly RaycastHit2D[] cachedRaycastHits2D = new RaycastHit2D[16];
        private Vector2 lastMousePosition;

        public event Action<DPTouch> OnTouchDown;
        public event Action<DPTouch> OnTouching;
        public event Action<DPTouch> OnTouchUp;

        public static DPInput Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("DPInput");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DPInput>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
        }

        private void Update()
        {
            if (Application.isEditor)
            {
                Vector2 mousePosition = Input.mousePosition;
                Vector2 delta = mousePosition - lastMousePosition;
                lastMousePosition = mousePosition;

                if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
                {
                    TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began
                        : Input.GetMouseButtonUp(0) ? TouchPhase.Ended
                        : delta.sqrMagnitude > Mathf.Epsilon ? TouchPhase.Moved : TouchPhase.Stationary;
                    HandleTouch(mouseFingerId, phase, mousePosition, delta, Time.deltaTime, IsOverUI(mouseFingerId), false);
                }
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                HandleTouch(touch.fingerId, touch.phase, touch.position, touch.deltaPosition, touch.deltaTime, IsOverUI(touch.fingerId), false);
            }
        }

        /// <summary>
        /// Merges a touch driven from outside (e.g. DPDoubleTouchSimulator) into the stream. Only its
        /// values are copied (the EventSystem knows nothing of it, so its own isOverUI is kept);
        /// Began starts it anew, and other phases of a finger not down are ignored.
        /// </summary>
        public void HandleFakeTouch(DPTouch touch)
        {
            HandleTouch(touch.fingerId, touch.touchPhase, touch.touchPosition, touch.deltaPosition, touch.deltaTime, touch.isOverUI, true);
        }

        private static bool IsOverUI(int pointerId)
        {
            return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(pointerId);
        }

        private void HandleTouch(int fingerId, TouchPhase phase, Vector2 position, Vector2 delta, float deltaTime, bool isOverUI, bool isFake)
        {
            DPTouch touch = touches.Find(t => t.fingerId == fingerId);

            if (phase == TouchPhase.Began)
            {
                if (touch == null)
                {
                    touch = pool.Count > 0 ? pool.Pop() : new DPTouch();
                    touches.Add(touch);
                }
                touch.Init(fingerId, phase, position, delta, deltaTime, isOverUI, isFake);
                touch.raycastReceiver = FindReceiver(position);
                Raise(OnTouchDown, touch);
                return;
            }

            if (touch == null)
            {
                return;
            }

            touch.touchPhase = phase;
            touch.touchPosition = position;
            touch.deltaPosition = delta;
            touch.deltaTime = deltaTime;
            touch.isOverUI = isOverUI;

            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
            {
                Raise(OnTouchUp, touch);
                touches.Remove(touch);
                touch.Reset();
                pool.Push(touch);
            }
            else
            {
                Raise(OnTouching, touch);
            }
        }

        private static void Raise(Action<DPTouch> handlers, DPTouch touch)
        {
            if (handlers != null)
            {
                handlers(touch);
            }
        }

        /// <summary>
        /// Casts the main camera's ray through the screen position against every receiver's
        /// Collider or Collider2D. Where several are hit, receivers with a sorting proxy are drawn
        /// on top of those without one and rank by sorting layer value, then order in layer; ties
        /// go to the nearest hit.
        /// </summary>
        private DPRaycastReceiver FindReceiver(Vector2 screenPosition)
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return null;
            }

            Ray ray = camera.ScreenPointToRay(screenPosition);
            DPRaycastReceiver best = null;
            float bestDistance = 0f;
            RaycastHit hit;

            foreach (var receiver in FindObjectsOfType<DPRaycastReceiver>())
            {
                var collider = receiver.GetComponent<Collider>();
                if (collider != null && collider.Raycast(ray, out hit, float.MaxValue) && IsAbove(receiver, hit.distance, best, bestDistance))
                {
                    best = receiver;
                    bestDistance = hit.distance;
                }
            }

            int count = Physics2D.RaycastNonAlloc(ray.origin, ray.direction, cachedRaycastHits2D, float.MaxValue, -1);
            for (int i = 0; i < count; i++)
            {
                var receiver = cachedRaycastHits2D[i].collider.GetComponent<DPRaycastReceiver>();
                if (receiver != null && IsAbove(receiver, cachedRaycastHits2D[i].distance, best, bestDistance))
                {
                    best = receiver;
                    bestDistance = cachedRaycastHits2D[i].distance;
                }
            }

            return best;
        }

        private static bool IsAbove(DPRaycastReceiver receiver, float distance, DPRaycastReceiver other, float otherDistance)
        {
            if (other == null)
            {
                return true;
            }

            var proxy = receiver.GetComponent<IDPRaycastReceiverSortingProxy>();
            var otherProxy = other.GetComponent<IDPRaycastReceiverSortingProxy>();
            if ((proxy != null) != (otherProxy != null))
            {
                return proxy != null;
            }
            if (proxy != null)
            {
                if (proxy.GetSortingLayerValue() != otherProxy.GetSortingLayerValue())
                {
                    return proxy.GetSortingLayerValue() > otherProxy.GetSortingLayerValue();
                }
                if (proxy.GetOrderInLayer() != otherProxy.GetOrderInLayer())
                {
                    return proxy.GetOrderInLayer() > otherProxy.GetOrderInLayer();
                }
            }
            return distance < otherDistance;
        }
    }
}
