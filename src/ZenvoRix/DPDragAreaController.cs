/*
 * Holds the raycast settings shared by drag-area controllers and declares the hit query and
 * collider count that each one supplies.
 */
using UnityEngine;
using System;

namespace ZenvoRix
{
    [Serializable]
    public abstract class DPDragAreaController
    {
        public DPPlane fallbackPlane;
        public bool dragOnPlane;
        public float rayDistance = float.MaxValue;
        public bool preferClosest = true;
        /// <summary>
        /// -1 sets every bit, so the mask admits all layers.
        /// </summary>
        public LayerMask rayMask = -1;

        public abstract Vector3? Raycast(Ray ray, out Vector3? normal);

        public abstract int CollidersCount
        {
            get;
        }
    }
}
