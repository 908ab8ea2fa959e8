/*
 * Base class for drag behaviours that a DPDrag drives with a target position and normal.
 * HasDpUpdate and HasDPFixedUpdate report whether a mode wants the per-frame call or the
 * physics-step call. Both flags default to false and the other virtuals do nothing, so a mode acts
 * only through what it overrides. The protected helpers turn a target position or orientation into
 * the velocity or angular velocity needed to approach it, using the drag's transform and settings.
 */
using UnityEngine;

namespace ZenvoRix
{
    public abstract class DPDragMode
    {
        protected DPDrag drag;

        /// <summary>
        /// Set once from the runtime type; any subclass not listed here maps to Idle.
        /// </summary>
        public readonly DPDragModeType dragModeType;

        public DPDragMode(DPDrag dpDrag)
        {
            drag = dpDrag;

            if (this is DPDragModeMoveTransform)
            {
                dragModeType = DPDragModeType.MoveTransform;
            }
            else if (this is DPDragModeMovePhysics)
            {
                dragModeType = DPDragModeType.MovePhysics;
            }
            else if (this is DPDragModeRotate)
            {
                dragModeType = DPDragModeType.RotateTransform;
            }
            else if (this is DPDragModeRotatePhysics)
            {
                dragModeType = DPDragModeType.RotatePhysics;
            }
            else
            {
                dragModeType = DPDragModeType.Idle;
            }
        }

        public virtual bool HasDpUpdate()
        {
            return false;
        }

        public virtual bool HasDPFixedUpdate()
        {
            return false;
        }

        public virtual void DPUpdate(Vector3? targetPosition, Vector3? targetNormal)
        {

        }

        public virtual void DPFixedUpdate(Vector3? targetPosition, Vector3? targetNormal)
        {
            
        }

        public virtual void StartDragging()
        {

        }

        public virtual void StopDragging()
        {
            
        }

        protected Vector3 GetTargetVelocity(Vector3 targetPosition)
        {
            // Speed grows with distance: a distance of 0.5 with moveSpeed 1 and the multiplier 10
            // gives 5 units per second. Inside FixedUpdate, Time.deltaTime equals the fixed step.
            Vector3 distance = targetPosition - drag.MyTransform.position;

            Vector3 velocity = distance * drag.Settings.moveSpeed * DPDragSettings.constSpeedMultiplier;

            // The result goes through CopyClampMagnitude with bounds 0 and distance / deltaTime,
            // which is the speed that covers the whole distance in one step.
            velocity = velocity.CopyClampMagnitude(0, distance.magnitude / Time.deltaTime);

            return velocity;
        }

        protected Vector3 GetTargetAngularVelocity(Vector3 targetNormal)
        {
            // The target orientation faces into the surface, with forward equal to -normal, and
            // the difference is taken relative to the current rotation.
            Quaternion rotationRelative = Quaternion.Inverse(drag.MyTransform.rotation) * Quaternion.LookRotation(targetNormal * -1);

            // rotationSpeed, clamped by Lerp to 0..1, is the share of the remaining turn taken
            // this step: a 90 degree gap with 0.2 gives about 18 degrees.
            rotationRelative = Quaternion.Lerp(Quaternion.identity, rotationRelative, drag.Settings.rotationSpeed);

            Vector3 euler = rotationRelative.eulerAngles;

            // DeltaAngle wraps 0..360 into -180..180, so 350 becomes -10 and the turn goes the
            // short way.
            euler = new Vector3(Mathf.DeltaAngle(0, euler.x), Mathf.DeltaAngle(0, euler.y), Mathf.DeltaAngle(0, euler.z));

            return euler * Mathf.Deg2Rad / Time.deltaTime;
        }

        protected Vector3 GetTargetAngularVelocity(Quaternion targetRotation)
        {
            Quaternion rotationRelative = Quaternion.Inverse(drag.MyTransform.rotation) * targetRotation;
            // This overload uses moveSpeed as its Lerp factor, which Lerp clamps to 1.
            rotationRelative = Quaternion.Lerp(Quaternion.identity, rotationRelative, drag.Settings.moveSpeed);
            Vector3 euler = rotationRelative.eulerAngles;
            euler = new Vector3(Mathf.DeltaAngle(0, euler.x), Mathf.DeltaAngle(0, euler.y), Mathf.DeltaAngle(0, euler.z));

            return euler * Mathf.Deg2Rad / Time.deltaTime;
        }
    }
}
