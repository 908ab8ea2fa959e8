// The host's side of the ARKit device stand-in (tests and the example play the device with it); not the plug-in's API.
namespace UnityEngine.XR.iOS
{
    public static class ARKitDevice
    {
        public static bool ARKit15Supported
        {
            get => UnityARSessionNativeInterface.arKit15Supported;
            set => UnityARSessionNativeInterface.arKit15Supported = value;
        }

        // A horizontal anchor of size x by z at pos (world space), optionally turned by yaw degrees.
        public static ARPlaneAnchor Plane(string id, Vector3 pos, float x, float z, float yaw = 0,
            ARPlaneAnchorAlignment alignment = ARPlaneAnchorAlignment.ARPlaneAnchorAlignmentHorizontal) =>
            new ARPlaneAnchor {
                identifier = id, position = pos, rotation = Quaternion.Euler(0, yaw, 0), alignment = alignment,
                center = Vector3.zero, extent = new Vector3(x, 0, z)
            };

        public static void AddAnchor(ARPlaneAnchor anchor)
        {
            UnityARSessionNativeInterface.anchors[anchor.identifier] = anchor;
            UnityARSessionNativeInterface.Added(anchor);
        }

        public static void UpdateAnchor(ARPlaneAnchor anchor)
        {
            UnityARSessionNativeInterface.anchors[anchor.identifier] = anchor;
            UnityARSessionNativeInterface.Updated(anchor);
        }

        public static void RemoveAnchor(string id)
        {
            if (UnityARSessionNativeInterface.anchors.Remove(id, out var anchor))
                UnityARSessionNativeInterface.Removed(anchor);
        }

        public static void SendFrame(ARTrackingStateReason reason = ARTrackingStateReason.ARTrackingStateReasonNone,
            int points = 0) =>
            UnityARSessionNativeInterface.Frame(new UnityARCamera { trackingReason = reason, pointCloudData = new Vector3[points] });

        // Forgets anchors, listeners and the 1.5 flag (a fresh session).
        public static void Reset() => UnityARSessionNativeInterface.Reset();
    }
}
