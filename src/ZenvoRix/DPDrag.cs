using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenvoRix
{
    /// <summary>
    /// Shared drag behaviour of DPDrag2D and DPDrag3D. It builds the mode named by
    /// Settings.dragModeType and keeps it in step with it, registers with DPDragManager for the
    /// updates the mode needs, takes the DPInput touches that hit its raycast receivers and, while
    /// dragging, hands the drag area's hit under the touches to the mode.
    /// </summary>
    public abstract class DPDrag : MonoBehaviour
    {
        [SerializeField]
        private DPDragSettings settings = new DPDragSettings();

        protected DPDragMode dragMode;

        private Transform myTransform;
        private DPDragMode activeMode;
        private DPDragManager manager;
        private DPInput input;
        private bool updateRegistered;
        private bool fixedUpdateRegistered;
        private bool dragging;
        private Vector2 screenOffset;
        private readonly List<DPTouch> waitingTouches = new List<DPTouch>();
        private readonly List<DPTouch> touches = new List<DPTouch>();

        public event Action<DPDrag> OnDragStart;
        public event Action<DPDrag> OnDragging;
        public event Action<DPDrag> OnDragEnd;

        public DPDragSettings Settings { get { return settings; } }

        public Transform MyTransform
        {
            get
            {
                if (myTransform == null)
                {
                    myTransform = transform;
                }
                return myTransform;
            }
        }

        public abstract DPDragAreaController DragAreaController { get; }

        protected abstract bool HasRigidbody();

        public abstract void SetMode(DPDragModeType newDragModeType);

        private Camera RaycastCamera { get { return settings.raycastCamera != null ? settings.raycastCamera : Camera.main; } }

        private void OnEnable()
        {
            input = DPInput.Instance;
            input.OnTouchDown += TouchDown;
            input.OnTouching += Touching;
            input.OnTouchUp += TouchUp;
            SyncMode(true);
        }

        private void Start()
        {
            if (DragAreaController != null && DragAreaController.dragOnPlane && !HasPlane())
            {
                InstantiateDragPlane();
            }
        }

        private void Update()
        {
            SyncMode(true);
        }

        /// <summary>
        /// Also runs when the component is destroyed: ends a drag in progress and leaves DPInput
        /// and DPDragManager.
        /// </summary>
        private void OnDisable()
        {
            StopDragging();
            waitingTouches.Clear();
            touches.Clear();
            if (input != null)
            {
                input.OnTouchDown -= TouchDown;
                input.OnTouching -= Touching;
                input.OnTouchUp -= TouchUp;
                input = null;
            }
            SyncMode(false);
        }

        /// <summary>
        /// Rebuilds the mode when Settings.dragModeType no longer names it; a physics mode without a
        /// rigidbody keeps the previous mode (Idle when there is none) and writes its type back. Then
        /// hands a drag in progress over to a new mode and (un)registers with DPDragManager.
        /// </summary>
        private void SyncMode(bool active)
        {
            if (active && (dragMode == null || dragMode.dragModeType != settings.dragModeType))
            {
                SetMode(settings.dragModeType);
                if (dragMode == null)
                {
                    SetMode(DPDragModeType.Idle);
                }
                settings.dragModeType = dragMode.dragModeType;
            }

            if (dragMode != activeMode)
            {
                if (dragging)
                {
                    activeMode.StopDragging();
                    dragMode.StartDragging();
                }
                activeMode = dragMode;
            }

            bool update = active && dragMode != null && dragMode.HasDpUpdate();
            bool fixedUpdate = active && dragMode != null && dragMode.HasDPFixedUpdate();
            if (update != updateRegistered)
            {
                updateRegistered = Register(update, m => m.RegisterDPUpdate(this), m => m.UnRegisterDPUpdate(this));
            }
            if (fixedUpdate != fixedUpdateRegistered)
            {
                fixedUpdateRegistered = Register(fixedUpdate, m => m.RegisterDPFixedUpdate(this), m => m.UnRegisterDPFixedUpdate(this));
            }
        }

        /// <summary>
        /// Leaving a manager that is already gone (e.g. at teardown) needs nothing, and does not
        /// create a new one.
        /// </summary>
        private bool Register(bool register, Action<DPDragManager> add, Action<DPDragManager> remove)
        {
            if (register)
            {
                if (manager == null)
                {
                    manager = DPDragManager.Instance;
                }
                add(manager);
            }
            else if (manager != null)
            {
                remove(manager);
            }
            return register;
        }

        /// <summary>
        /// A touch on one of the receivers is taken while fewer than maxTouches are held; it starts
        /// the drag once it is startDistanceThreshold screen pixels from where it began.
        /// </summary>
        private void TouchDown(DPTouch touch)
        {
            if (touch.raycastReceiver == null || touches.Count + waitingTouches.Count >= settings.maxTouches)
            {
                return;
            }
            bool accepted = settings.raycastReceivers != null && settings.raycastReceivers.Length > 0
                ? Array.IndexOf(settings.raycastReceivers, touch.raycastReceiver) >= 0
                : touch.raycastReceiver == GetComponent<DPRaycastReceiver>();
            if (accepted)
            {
                waitingTouches.Add(touch);
                Touching(touch);
            }
        }

        private void Touching(DPTouch touch)
        {
            if (waitingTouches.Contains(touch) && (touch.touchPosition - touch.startPosition).magnitude >= settings.startDistanceThreshold)
            {
                waitingTouches.Remove(touch);
                touches.Add(touch);
                if (settings.autoStartStop)
                {
                    StartDragging();
                }
            }
        }

        private void TouchUp(DPTouch touch)
        {
            waitingTouches.Remove(touch);
            if (touches.Remove(touch) && touches.Count == 0 && settings.autoStartStop)
            {
                StopDragging();
            }
        }

        /// <summary>
        /// Called by hand when Settings.autoStartStop is off. With keepInitialTouchScreenOffset the
        /// screen offset between the touches and the pivot is kept for the whole drag.
        /// </summary>
        public void StartDragging()
        {
            if (dragging || !isActiveAndEnabled)
            {
                return;
            }
            SyncMode(true);
            dragging = true;
            screenOffset = Vector2.zero;
            Camera camera = RaycastCamera;
            if (settings.keepInitialTouchScreenOffset && touches.Count > 0 && camera != null)
            {
                screenOffset = (Vector2)camera.WorldToScreenPoint(PivotPosition()) - TouchPosition();
            }
            activeMode.StartDragging();
            if (OnDragStart != null)
            {
                OnDragStart(this);
            }
        }

        public void StopDragging()
        {
            if (!dragging)
            {
                return;
            }
            dragging = false;
            activeMode.StopDragging();
            if (OnDragEnd != null)
            {
                OnDragEnd(this);
            }
        }

        internal void DPUpdate()
        {
            Drive(false);
        }

        internal void DPFixedUpdate()
        {
            Drive(true);
        }

        /// <summary>
        /// Hands the target under the touches to the mode and raises OnDragging, which a physics
        /// step raises only for modes that have no DPUpdate.
        /// </summary>
        private void Drive(bool physicsStep)
        {
            if (!dragging)
            {
                return;
            }
            Vector3? normal;
            Vector3? target = GetTarget(out normal);
            if (physicsStep)
            {
                activeMode.DPFixedUpdate(target, normal);
            }
            else
            {
                activeMode.DPUpdate(target, normal);
            }
            if ((!physicsStep || !activeMode.HasDpUpdate()) && OnDragging != null)
            {
                OnDragging(this);
            }
        }

        /// <summary>
        /// The position the transform should reach: where the camera ray through the touches hits
        /// the drag area, moved so that the custom pivot lands on the hit. Null when nothing is hit.
        /// </summary>
        private Vector3? GetTarget(out Vector3? normal)
        {
            normal = null;
            Camera camera = RaycastCamera;
            if (touches.Count == 0 || camera == null || DragAreaController == null)
            {
                return null;
            }
            Vector3? target = DragAreaController.Raycast(camera.ScreenPointToRay(TouchPosition() + screenOffset), out normal);
            if (target.HasValue)
            {
                target = target.Value - (PivotPosition() - MyTransform.position);
            }
            return target;
        }

        /// <summary>
        /// The mean screen position of the touches that drag.
        /// </summary>
        private Vector2 TouchPosition()
        {
            Vector2 sum = Vector2.zero;
            foreach (var touch in touches)
            {
                sum += touch.touchPosition;
            }
            return sum / touches.Count;
        }

        private Vector3 PivotPosition()
        {
            return settings.customPivot.enabled ? MyTransform.TransformPoint(settings.customPivot.pivot) : MyTransform.position;
        }

        protected bool HasPlane()
        {
            return DragAreaController.fallbackPlane != null;
        }

        /// <summary>
        /// Creates the fallback plane through the object, facing the same way as the raycast camera.
        /// </summary>
        protected void InstantiateDragPlane()
        {
            var plane = new GameObject(name + " drag plane").AddComponent<DPPlane>();
            plane.transform.position = MyTransform.position;
            Camera camera = RaycastCamera;
            if (camera != null)
            {
                plane.transform.rotation = camera.transform.rotation;
            }
            DragAreaController.fallbackPlane = plane;
        }

        private void OnDrawGizmosSelected()
        {
            if (settings.customPivot.enabled)
            {
                Gizmos.color = settings.customPivot.pivotGizmoColor;
                Gizmos.DrawSphere(PivotPosition(), settings.customPivot.pivotGizmoSize);
            }
        }
    }
}
