/*
 * Resolves a pointer ray to a point on one of a chosen set of 2D colliders. It casts into the 2D
 * physics scene, keeps only hits on registered colliders, and picks either the nearest or the
 * earliest-registered one. When nothing qualifies and plane dragging is on, it falls back to a
 * plane.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ZenvoRix
{
    [Serializable]
    public class DPDragAreaController2D : DPDragAreaController
    {
        [SerializeField]
        private List<Collider2D> dragColliders;
        [SerializeField]
        private int maxRayHitCapacity = 10;
        private RaycastHit2D[] cachedRaycastHits;
        private List<RaycastHit2D> resultList;

        public override Vector3? Raycast(Ray ray, out Vector3? normal)
        {
            if (resultList == null)
            {
                resultList = new List<RaycastHit2D>(dragColliders.Count);
            }
            // The buffer is reallocated only when it is missing or smaller than the configured
            // capacity; RaycastNonAlloc fills at most the buffer length, so with capacity 10 an
            // eleventh hit is never seen.
            if (cachedRaycastHits == null || cachedRaycastHits.Length < maxRayHitCapacity)
            {
                cachedRaycastHits = new RaycastHit2D[maxRayHitCapacity];
            }
            resultList.Clear();
            // The ray's origin and direction convert to Vector2, dropping z.
            var count = Physics2D.RaycastNonAlloc(ray.origin, ray.direction, cachedRaycastHits, rayDistance, rayMask);
            for (int i = 0; i < count; i++)
            {
                if (dragColliders.Contains(cachedRaycastHits[i].collider))
                {
                    resultList.Add(cachedRaycastHits[i]);
                }
            }
            if (resultList.Count > 0)
            {
                if (preferClosest)
                {
                    resultList.Sort(SortDistance);
                }
                else
                {
                    // Orders by position in dragColliders: with list [A, B] and hits B at distance
                    // 1 and A at 3, this picks A, while preferClosest picks B.
                    resultList.Sort(SortIndex);
                }
                normal = (Vector3)resultList[0].normal;
                return (Vector3)resultList[0].point;
            }
            else
            {
                // The normal is taken from the plane whatever value the plane's Raycast returns.
                if (dragOnPlane)
                {
                    var planeHitPoint = fallbackPlane.Raycast(ray);
                    normal = fallbackPlane.Plane.normal;
                    return planeHitPoint;
                }
                // A zero normal with a null point signals that the ray found nothing to drag on.
                normal = Vector3.zero;
                return null;
            }
        }

        public void AddDragCollider(Collider2D dragCollider)
        {
            dragColliders.Add(dragCollider);
        }

        public void RemoveDragCollider(Collider2D dragCollider)
        {
            dragColliders.Remove(dragCollider);
        }

        private int SortDistance(RaycastHit2D a, RaycastHit2D b)
        {
            if (a.distance < b.distance)
            {
                return -1;
            }
            if (a.distance == b.distance)
            {
                return 0;
            }
            return 1;
        }

        private int SortIndex(RaycastHit2D a, RaycastHit2D b)
        {
            if (dragColliders.IndexOf(a.collider) < dragColliders.IndexOf(b.collider))
            {
                return -1;
            }
            if (dragColliders.IndexOf(a.collider) == dragColliders.IndexOf(b.collider))
            {
                return 0;
            }
            return 1;
        }

        public override int CollidersCount
        {
            get
            {
                return dragColliders.Count;
            }
        }
    }
}
