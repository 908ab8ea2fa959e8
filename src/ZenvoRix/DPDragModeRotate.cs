/*
 * Spins the transform during the per-frame update by the angle the pointer sweeps around the
 * object, measured in the plane given by the target normal.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragModeRotate : DPDragMode
    {
        /// <summary>
        /// Pointer position from the previous call; a frame without a target clears it, so the
        /// first frame after a miss only records the position.
        /// </summary>
        private Vector3? lastTargetPosition;
        private Quaternion? targetRotation;

        public DPDragModeRotate(DPDrag dpDrag) : base(dpDrag)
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
            if (lastTargetPosition.HasValue && targetPosition.HasValue && targetNormal.HasValue)
            {
                float angle = Vector3Helper.GetAngleInPlane(lastTargetPosition.Value - drag.MyTransform.position, targetPosition.Value - drag.MyTransform.position, targetNormal.Value);

                if (!targetRotation.HasValue)
                {
                    // Accumulation starts from the current rotation, so the object does not jump
                    // when the drag starts.
                    targetRotation = drag.MyTransform.rotation;
                }

                // The Euler angles are the normalized normal scaled by angle * rotationSpeed. For
                // a normal along local z this is a turn about z; for example, 30 with
                // rotationSpeed 0.2 gives 6.
                targetRotation = targetRotation * Quaternion.Euler((angle * drag.Settings.rotationSpeed) * targetNormal.Value.normalized);

                // The transform eases toward the accumulated target: moveSpeed 1 at 50 fps gives a
                // Lerp factor of 0.2 per frame.
                drag.MyTransform.rotation = Quaternion.Lerp(drag.MyTransform.rotation, targetRotation.Value, drag.Settings.moveSpeed * Time.deltaTime * DPDragSettings.constSpeedMultiplier);
            }

            lastTargetPosition = targetPosition;
        }

        public override void StopDragging()
        {
            // Cleared so the next drag starts from the object's rotation at that time.
            targetRotation = null;
            lastTargetPosition = null;
        }
    }
}
