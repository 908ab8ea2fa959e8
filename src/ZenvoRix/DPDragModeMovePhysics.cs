/*
 * Moves a dragged object through its Rigidbody or Rigidbody2D in the physics step. The constructor
 * picks the body according to whether the drag is 3D or 2D, and turns on interpolation so motion
 * between fixed steps renders smoothly. StartDragging saves and disables gravity, and
 * DPFixedUpdate steers velocity, and optionally angular velocity, toward the targets. StopDragging
 * clamps the release speeds and restores the saved gravity, so StartDragging and StopDragging must
 * be called in pairs.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPDragModeMovePhysics : DPDragMode
    {
        private Rigidbody rigidbody;
        private Rigidbody2D rigidbody2D;

        private bool gravityActivatedBeforeDrag;
        private float gravityScaleBeforeDrag;

        public DPDragModeMovePhysics(DPDrag dpDrag) : base(dpDrag)
        {
            // Any drag that is not a DPDrag3D is treated as a DPDrag2D.
            if (dpDrag is DPDrag3D)
            {
                rigidbody = (dpDrag as DPDrag3D).MyRigidbody;
                rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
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
            // Only the body assigned in the constructor passes this check.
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
            if (targetPosition != null)
            {
                if (rigidbody)
                {
                    // A VelocityChange force equal to the difference sets the velocity to the
                    // target regardless of mass.
                    rigidbody.AddForce((GetTargetVelocity(targetPosition.Value) - rigidbody.velocity), ForceMode.VelocityChange);
                }
                else if (rigidbody2D)
                {
                    // Assigning a Vector3 to Rigidbody2D.velocity drops the z component.
                    rigidbody2D.velocity = GetTargetVelocity(targetPosition.Value);
                }
            }

            if (drag.Settings.alignWithSurfaceNormals && targetNormal.HasValue)
            {
                if (rigidbody)
                {
                    rigidbody.AddTorque((GetTargetAngularVelocity(targetNormal.Value) - rigidbody.angularVelocity), ForceMode.VelocityChange);
                }
                else if (rigidbody2D)
                {
                    // Rigidbody2D spins only around Z, so only the Z component is applied, in
                    // degrees per second.
                    rigidbody2D.angularVelocity = GetTargetAngularVelocity(targetNormal.Value).z * Mathf.Rad2Deg;
                }
            }
        }

        public override void StopDragging()
        {
            if (rigidbody)
            {
                // Clamping caps the throw speed when the drag ends.
                rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, drag.Settings.maxReleaseSpeed);
                rigidbody.angularVelocity = Vector3.ClampMagnitude(rigidbody.angularVelocity, drag.Settings.maxReleaseAngularSpeed);
                // Restores the value saved by StartDragging; without that call, the saved value
                // would be false.
                rigidbody.useGravity = gravityActivatedBeforeDrag;
            }
            else if (rigidbody2D)
            {
                rigidbody2D.velocity = Vector3.ClampMagnitude(rigidbody2D.velocity, drag.Settings.maxReleaseSpeed);
                // Rigidbody2D.angularVelocity is in degrees per second, so maxReleaseAngularSpeed
                // is read as degrees here, while the 3D branch reads it as radians per second.
                rigidbody2D.angularVelocity = Mathf.Clamp(rigidbody2D.angularVelocity, -drag.Settings.maxReleaseAngularSpeed, drag.Settings.maxReleaseAngularSpeed);
                rigidbody2D.gravityScale = gravityScaleBeforeDrag;
            }
        }
    }
}
