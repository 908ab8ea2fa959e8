/*
 * Applies the same pointer-sweep rotation as DPDragModeRotate, but through a Rigidbody or
 * Rigidbody2D in the physics step. GetTargetAngularVelocity turns the accumulated target rotation
 * into an angular velocity, with moveSpeed as the share of the remaining turn taken per step.
 * StartDragging saves and disables gravity. StopDragging clamps the release speeds, restores
 * gravity and clears the sweep state, so the two must be called in pairs.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragModeRotatePhysics : DPDragMode
    {
        private Rigidbody rigidbody;
        private Rigidbody2D rigidbody2D;

        private bool gravityActivatedBeforeDrag;
        private float gravityScaleBeforeDrag;

        private Vector3? lastTargetPosition;
        private Quaternion? targetRotation;

        public DPDragModeRotatePhysics(DPDrag dpDrag) : base(dpDrag)
        {
            if (dpDrag is DPDrag3D)
            {
                rigidbody = (dpDrag as DPDrag3D).MyRigidbody;
                rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
                // Unity's default cap of 7 radians per second would limit the spin speeds this
                // mode asks for.
                rigidbody.maxAngularVelocity = 100f;
            }
            else
            {
                rigidbody2D = (dpDrag as DPDrag2D).MyRigidbody;
                rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
            }
        }

        public override bool HasDpUpdate()
        {
            return false;
        }

        public override bool HasDPFixedUpdate()
        {
            return true;
        }

        public override void StartDragging()
        {                    
            if (rigidbody)
            {
                gravityActivatedBeforeDrag = rigidbody.useGravity;
                rigidbody.useGravity = false;
            }
            else if (rigidbody2D)
            {
                gravityScaleBeforeDrag = rigidbody2D.gravityScale;
                rigidbody2D.gravityScale = 0f;
            }
        }

        public override void DPFixedUpdate(Vector3? targetPosition, Vector3? targetNormal)
        {
            if (lastTargetPosition.HasValue && targetPosition.HasValue && targetNormal.HasValue)
            {
                // The angle between the previous and current pointer directions from the object's
                // position, measured in the plane of targetNormal.
                float angle = Vector3Helper.GetAngleInPlane(lastTargetPosition.Value - drag.MyTransform.position, targetPosition.Value - drag.MyTransform.position, targetNormal.Value);

                if (!targetRotation.HasValue)
                {
                    // Seeded from the current rotation on the first step of a drag.
                    targetRotation = drag.MyTransform.rotation;
                }

                targetRotation = targetRotation * Quaternion.Euler((angle * drag.Settings.rotationSpeed) * targetNormal.Value.normalized);

                // With moveSpeed 1, the Lerp factor clamps to 1, so the whole remaining turn is
                // requested in one fixed step.
                Vector3 angularVelocity = GetTargetAngularVelocity(targetRotation.Value);

                if (rigidbody)
                {
                    // VelocityChange with the difference sets the angular velocity directly,
                    // regardless of inertia.
                    rigidbody.AddTorque((angularVelocity - rigidbody.angularVelocity), ForceMode.VelocityChange);
                }
                else if (rigidbody2D)
                {
                    // 2D bodies turn only about z and take degrees per second.
                    rigidbody2D.angularVelocity = angularVelocity.z * Mathf.Rad2Deg;
                }
            }

            // Stored even when null, so a missed raycast restarts the sweep.
            lastTargetPosition = targetPosition;            
        }

        public override void StopDragging()
        {
            if (rigidbody)
            {
                rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, drag.Settings.maxReleaseSpeed);
                rigidbody.angularVelocity = Vector3.ClampMagnitude(rigidbody.angularVelocity, drag.Settings.maxReleaseAngularSpeed);
                rigidbody.useGravity = gravityActivatedBeforeDrag;
            }
            else if (rigidbody2D)
            {
                rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, drag.Settings.maxReleaseSpeed);
                // In this branch maxReleaseAngularSpeed is read as degrees per second.
                rigidbody2D.angularVelocity = Mathf.Clamp(rigidbody2D.angularVelocity, -drag.Settings.maxReleaseAngularSpeed, drag.Settings.maxReleaseAngularSpeed);
                rigidbody2D.gravityScale = gravityScaleBeforeDrag;
            }

            // Cleared so the next drag reseeds from the current rotation.
            targetRotation = null;
            lastTargetPosition = null;
        }
    }
}
