// Stand-in for the Unity ARKit plug-in's data types (UnityEngine.XR.iOS); not the plug-in's code.
using System;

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
        ARTrackingStateReasonInitializing,
        ARTrackingStateReasonExcessiveMotion,
        ARTrackingStateReasonInsufficientFeatures,
    }

    public enum ARPlaneAnchorAlignment : long
    {
        ARPlaneAnchorAlignmentHorizontal,
        ARPlaneAnchorAlignmentVertical,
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

    public struct UnityARMatrix4x4
    {
        public Vector4 column0, column1, column2, column3;
    }

    public struct UnityARPlaneGeometry
    {
        public int vertexCount, triangleCount;
        public IntPtr vertices, triangleIndices;
    }

    public struct UnityAREnvironmentProbeCubemapData
    {
        public IntPtr cubemapPtr;
        public int textureFormat, width, height, mipmapCount;
    }
}
