/*
 * The 3D counterpart of the shared drag component: it exposes a 3D drag-area controller, fetches
 * the Rigidbody lazily, and maps each mode type to a new drag-mode object. The physics-based modes
 * are available only when a Rigidbody is present.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDrag3D : DPDrag
    {
        [SerializeField]
        private DPDragAreaController3D dragAreaController;
        private Rigidbody myRigidbody;

        public override DPDragAreaController DragAreaController { get { return dragAreaController; } }

        public Rigidbody MyRigidbody
        {
            get
            {
                // The field stays null until a lookup succeeds, so an object without a Rigidbody
                // repeats the GetComponent call on each access.
                if (myRigidbody == null)
                {
                    myRigidbody = GetComponent<Rigidbody>();
                }
                return myRigidbody;
            }
        }

        protected override bool HasRigidbody()
        {
            return MyRigidbody != null;
        }

        public override void SetMode(DPDragModeType newDragModeType)
        {
            switch (newDragModeType)
            {
                case DPDragModeType.MovePhysics:
                    // Without a Rigidbody the request is rejected after logging, leaving the
                    // active mode and the stored mode type unchanged.
                    if (MyRigidbody == null)
                    {
                        Debug.LogError("To enable DragModePhysics, gameobject " + gameObject.name + " needs a rigidbody component");
                        return;
                    }
                    dragMode = new DPDragModeMovePhysics(this);
                    break;
                case DPDragModeType.RotateTransform:
                    dragMode = new DPDragModeRotate(this);
                    break;
                case DPDragModeType.RotatePhysics:
                    if (MyRigidbody == null)
                    {
                        Debug.LogError("To enable DragModePhysics, gameobject " + gameObject.name + " needs a rigidbody component");
                        return;
                    }
                    dragMode = new DPDragModeRotatePhysics(this);
                    break;
                case DPDragModeType.MoveTransform:
                    dragMode = new DPDragModeMoveTransform(this);
                    break;
                // Unlike the 2D version, unlisted values such as Idle fall through to the idle
                // mode here, while MoveTransform has its own case.
                default:
                    dragMode = new DPDragModeIdle(this);
                    break;
            }
            Settings.dragModeType = newDragModeType;
        }

        internal bool PlaneInitialised { get { return HasPlane(); } }

        internal void InstantiatePlane()
        {
            InstantiateDragPlane();
        }
    }
}
