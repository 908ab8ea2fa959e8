// Stand-in for the Unity ARKit plug-in's session (UnityEngine.XR.iOS): the device's anchors, its events and hit tests; not the plug-in's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR.iOS
{
    public class UnityARSessionNativeInterface
    {
        public static event Action<UnityARCamera> ARFrameUpdatedEvent;
        public static event Action<ARPlaneAnchor> ARAnchorAddedEvent;
        public static event Action<ARPlaneAnchor> ARAnchorUpdatedEvent;
        public static event Action<ARPlaneAnchor> ARAnchorRemovedEvent;

        internal static bool arKit15Supported;
        internal static readonly Dictionary<string, ARPlaneAnchor> anchors = new Dictionary<string, ARPlaneAnchor>();
        static readonly UnityARSessionNativeInterface session = new UnityARSessionNativeInterface();

        public static bool IsARKit_1_5_Supported() => arKit15Supported;

        public static UnityARSessionNativeInterface GetARSessionNativeInterface() => session;

        // The camera ray through the viewport point (the main camera is the device's camera) against every
        // anchor's rectangle; nearest first. Extent and geometry tests alike see the rectangle.
        public List<ARHitTestResult> HitTest(ARPoint point, ARHitTestResultType types)
        {
            var results = new List<ARHitTestResult>();
            var cam = Camera.main;
            if (cam == null) return results;
            var ray = cam.ViewportPointToRay(new Vector3((float)point.x, (float)point.y, 0));
            foreach (var a in anchors.Values)
            {
                var up = a.rotation * Vector3.up;
                var plane = new Plane(up, a.position + a.rotation * a.center);
                if (!plane.Raycast(ray, out var distance)) continue;
                var hit = ray.GetPoint(distance);
                var local = Quaternion.Inverse(a.rotation) * (hit - a.position) - a.center;
                if (Mathf.Abs(local.x) > a.extent.x / 2 || Mathf.Abs(local.z) > a.extent.z / 2) continue;
                // types is copied into each result, not used to filter; the plug-in returns only
                // the requested types, each result with its own type.
                results.Add(new ARHitTestResult {
                    type = types, distance = distance, position = hit, rotation = a.rotation, anchorIdentifier = a.identifier
                });
            }
            results.Sort((l, r) => l.distance.CompareTo(r.distance));
            return results;
        }

        internal static void Added(ARPlaneAnchor a) => ARAnchorAddedEvent?.Invoke(a);
        internal static void Updated(ARPlaneAnchor a) => ARAnchorUpdatedEvent?.Invoke(a);
        internal static void Removed(ARPlaneAnchor a) => ARAnchorRemovedEvent?.Invoke(a);
        internal static void Frame(UnityARCamera c) => ARFrameUpdatedEvent?.Invoke(c);

        internal static void Reset()
        {
            anchors.Clear();
            arKit15Supported = false;
            ARFrameUpdatedEvent = null;
            ARAnchorAddedEvent = ARAnchorUpdatedEvent = ARAnchorRemovedEvent = null;
        }
    }
}
