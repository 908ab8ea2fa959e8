/*
 * Binds the shared drag behaviour to 2D physics: it serializes a 2D drag-area controller, looks up
 * the object's Rigidbody2D on demand, and turns a requested mode type into the matching drag-mode
 * object. It refuses the physics modes when no Rigidbody2D is attached.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDrag2D : DPDrag
    {
        [SerializeField]
        private DPDragAreaController2D dragAreaController;
        private Rigidbody2D myRigidbody;
        public override DPDragAreaController DragAreaController { get { return dragAreaController; } }

        public Rigidbody2D MyRigidbody
        {
            get
            {
                // The component is cached after the first successful lookup; while none is
                // attached, every access calls GetComponent again.
                if (myRigidbody == null)
                {
                    myRigidbody = GetComponent<Rigidbody2D>();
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
                    // When the Rigidbody2D is missing the method returns early, so both the
                    // current drag mode and Settings.dragModeType keep their previous values.
                    if (MyRigidbody == null)
                    {
                        Debug.LogError("To enable DragModePhysics, gameobject " + gameObject.name + " needs a rigidbody2D component");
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
                        Debug.LogError("To enable DragModePhysics, gameobject " + gameObject.name + " needs a rigidbody2D component");
                        return;
                    }
                    dragMode = new DPDragModeRotatePhysics(this);
                    break;
                case DPDragModeType.Idle:
                    dragMode = new DPDragModeIdle(this);
                    break;
                // MoveTransform, and any other unlisted value, lands here and gets the
                // transform-based move mode.
                default:
                    dragMode = new DPDragModeMoveTransform(this);
                    break;
            }
            // This is reached only after a mode object was built, which keeps the stored type in
            // step with the active mode.
            Settings.dragModeType = newDragModeType;
        }

        internal bool PlaneInitialised { get { return HasPlane(); } }

        internal void InstantiatePlane()
        {
            InstantiateDragPlane();
        }
    }
}
