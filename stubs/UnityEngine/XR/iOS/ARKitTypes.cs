// Stand-in for the Unity ARKit plug-in's data types (UnityEngine.XR.iOS); not the plug-in's code.
namespace UnityEngine.XR.iOS
{
    public struct ARPoint
    {
        public double x;
        public double y;
    }

    public enum ARHitTestResultType : long
    {
        ARHitTestResultTypeExistingPlaneUsingExtent = 1 << 3,
        ARHitTestResultTypeExistingPlaneUsingGeometry = 1 << 4,
    }

    public enum ARTrackingStateReason
    {
        ARTrackingStateReasonNone,
        ARTrackingStateReasonExcessiveMotion,
    }

    public enum ARPlaneAnchorAlignment : long
    {
        ARPlaneAnchorAlignmentHorizontal,
    }

    // A tracked plane: a rectangle of size extent (x by z) around center, in the anchor's own space
    // at position/rotation (world space).
    public struct ARPlaneAnchor
    {
        public string identifier;
        public Vector3 position;
        public Quaternion rotation;
        public ARPlaneAnchorAlignment alignment;
        public Vector3 center;
        public Vector3 extent;
    }

    public struct UnityARCamera
    {
        public ARTrackingStateReason trackingReason;
        public Vector3[] pointCloudData;
    }

    public struct ARHitTestResult
    {
        public ARHitTestResultType type;
        public float distance;
        public Vector3 position;
        public Quaternion rotation;
        public string anchorIdentifier;
    }

    // Field types of the native anchor data (src's UnityARFoundationAPI); nothing reads them.
    public struct UnityARMatrix4x4 { }
    public struct UnityARPlaneGeometry { }
    public struct UnityAREnvironmentProbeCubemapData { }
}
