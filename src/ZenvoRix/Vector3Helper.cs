using UnityEngine;

namespace ZenvoRix
{
    public static class Vector3Helper
    {
        /// <summary>
        /// Signed angle in degrees from one vector to another, both projected onto the plane with
        /// the given normal; positive is counter-clockwise when looking against the normal.
        /// </summary>
        public static float GetAngleInPlane(Vector3 from, Vector3 to, Vector3 planeNormal)
        {
            Vector3 normal = planeNormal.normalized;
            Vector3 fromInPlane = Vector3.ProjectOnPlane(from, normal);
            Vector3 toInPlane = Vector3.ProjectOnPlane(to, normal);

            return Mathf.Atan2(Vector3.Dot(Vector3.Cross(fromInPlane, toInPlane), normal), Vector3.Dot(fromInPlane, toInPlane)) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Returns a copy with its magnitude clamped between the bounds. A zero vector stays zero,
        /// and a bound that is NaN or infinite (e.g. divided by a zero deltaTime) does not clamp.
        /// </summary>
        public static Vector3 CopyClampMagnitude(this Vector3 vector, float minMagnitude, float maxMagnitude)
        {
            float magnitude = vector.magnitude;
            if (magnitude == 0f)
            {
                return vector;
            }

            float clamped = magnitude;
            if (clamped > maxMagnitude)
            {
                clamped = maxMagnitude;
            }
            if (clamped < minMagnitude)
            {
                clamped = minMagnitude;
            }
            return vector * (clamped / magnitude);
        }
    }
}
