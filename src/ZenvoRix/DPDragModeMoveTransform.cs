/*
 * Moves the transform directly in the per-frame update, without physics, and optionally turns it.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragModeMoveTransform : DPDragMode
    {
        public DPDragModeMoveTransform(DPDrag dpDrag) : base(dpDrag)
        {

        }

        public override bool HasDpUpdate()
        {
            return true;
        }

        public override bool HasDPFixedUpdate()
        {
            return false;
        }

        public override void DPUpdate(Vector3? targetPosition, Vector3? targetNormal)
        {
            if (targetPosition != null)
            {
                // Velocity times deltaTime reduces to distance * moveSpeed * 10 * deltaTime. With
                // moveSpeed 1 at 50 fps, each frame covers 20% of the remaining gap, so the motion
                // eases in.
                drag.MyTransform.position = drag.MyTransform.position + (GetTargetVelocity(targetPosition.Value) * Time.deltaTime);
            }

            if (drag.Settings.alignWithSurfaceNormals && targetNormal.HasValue)
            {
                // Converting back to degrees and multiplying by deltaTime undoes the per-second
                // scaling, so each frame applies the rotationSpeed share of the remaining turn in
                // local space.
                drag.MyTransform.rotation = drag.MyTransform.rotation * Quaternion.Euler((GetTargetAngularVelocity(targetNormal.Value) * Mathf.Rad2Deg) * Time.deltaTime);
            }
        }
    }
}
