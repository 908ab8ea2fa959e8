/*
 * Resolves a drag ray to a point and a surface normal on a list of colliders, with a fallback
 * plane. Hits are gathered in resultList, which is allocated once and cleared on each call. The
 * inherited fields rayDistance, preferClosest, fallbackPlane and dragOnPlane decide the result. It
 * can be a direct collider hit, a hit cast from the plane point back toward each collider, the
 * bare plane point, or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace ZenvoRix
{
    [Serializable]
    public class DPDragAreaController3D : DPDragAreaController
    {
        [SerializeField]
        private List<Collider> colliders;

        private RaycastHit cachedRaycastHit;

        private List<RaycastHit> resultList;

        public DPDragAreaController3D()
        {

        }

        public override Vector3? Raycast(Ray ray, out Vector3? normal)
        {
            if (resultList == null)
            {
                // The capacity matches the collider count, which is the most hits one pass can
                // add.
                resultList = new List<RaycastHit>(colliders.Count);
            }

            resultList.Clear();

            for (int i = 0; i < colliders.Count; i++)
            {
                if (colliders[i].Raycast(ray, out cachedRaycastHit, rayDistance))
                {
                    resultList.Add(cachedRaycastHit);
                }
            }

            if (resultList.Count > 0)
            {
                // Without preferClosest, the first hit in collider list order wins. List.Sort is
                // not stable, so hits at equal distances have no set order.
                if (preferClosest)
                {
                    resultList.Sort(SortDistance);
                }

                normal = resultList[0].normal;
                return resultList[0].point;
            }

            if (fallbackPlane)
            {
                // Reached only when no collider was hit directly, so resultList is empty at this
                // point.
                Vector3 planeHitPoint = fallbackPlane.Raycast(ray);

                for (int i = 0; i < colliders.Count; i++)
                {
                    ray.origin = planeHitPoint;
                    // Casts from the plane point toward each collider's transform position, so
                    // sorting picks the collider surface nearest that point; Ray normalizes the
                    // direction.
                    ray.direction = colliders[i].transform.position - planeHitPoint;

                    if (colliders[i].Raycast(ray, out cachedRaycastHit, rayDistance))
                    {
                        resultList.Add(cachedRaycastHit);
                    }
                }

                if (resultList.Count > 0)
                {
                    if (preferClosest)
                    {
                        resultList.Sort(SortDistance);
                    }

                    normal = resultList[0].normal;

                    return resultList[0].point;
                }
                else if (dragOnPlane)
                {
                    normal = fallbackPlane.Plane.normal;

                    return planeHitPoint;
                }
            }

            // A zero normal and a null point tell the caller that nothing was hit.
            normal = Vector3.zero;
            return null;
        }

        private int SortDistance(RaycastHit a, RaycastHit b)
        {
            // Orders hits by ascending distance.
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

        public override int CollidersCount
        {
            get
            {
                return colliders.Count;
            }
        }
    }
}
