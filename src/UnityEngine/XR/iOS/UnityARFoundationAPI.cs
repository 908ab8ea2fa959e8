/*
 * Declares interop structs for AR plane anchors and environment probe anchors, each starting with
 * an identifier pointer and a transform.
 */
using System;
using System.Runtime.InteropServices;

namespace UnityEngine.XR.iOS
{

	/// <summary>
	/// Sequential layout keeps fields in declared order for marshaling to native memory.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct UnityARAnchorData
	{
		public IntPtr ptrIdentifier;
		public UnityARMatrix4x4 transform;
		public ARPlaneAnchorAlignment alignment;
		public Vector4 center;
		public Vector4 extent;

		public UnityARPlaneGeometry planeGeometry;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct UnityAREnvironmentProbeAnchorData
	{
		public IntPtr ptrIdentifier;
		public UnityARMatrix4x4 transform;
		public UnityAREnvironmentProbeCubemapData cubemapData;
		public Vector3 probeExtent;
	}
}
