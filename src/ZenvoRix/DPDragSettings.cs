/*
 * Serializable drag settings that the drag modes read through drag.Settings, together with the
 * custom pivot options.
 */
using UnityEngine;
using System;

namespace ZenvoRix
{
    [Serializable]
    public class DPDragCustomPivot
    {
        [Tooltip("Allows you to set a pivot which will be a new drag pivot")]
        public bool enabled = false;

        [Tooltip("Sets the position of custom pivot point relative to the object")]
        public Vector3 pivot = Vector3.zero;

        public float pivotGizmoSize = 0.1f;
        public Color pivotGizmoColor = Color.magenta;
    }

    [Serializable]
    public class DPDragSettings
    {
        /// <summary>
        /// Scales moveSpeed in GetTargetVelocity and in DPDragModeRotate's Lerp factor, so
        /// moveSpeed 1 corresponds to 10 per second.
        /// </summary>
        public const float constSpeedMultiplier = 10f;

        [Tooltip("You can set it both in inspector and code")]
        public DPDragModeType dragModeType;

        [Tooltip("StartDragging/StopDragging fired automatically")]
        public bool autoStartStop = true;

        [Tooltip("IF you don't specify receivers here, it will try to GetComponent on this GameObject")]
        public DPRaycastReceiver[] raycastReceivers;

        [Tooltip("Handles custom dragging pivot")]
        public DPDragCustomPivot customPivot = new DPDragCustomPivot();

        [Tooltip("Initial touch offset in screen space")]
        public bool keepInitialTouchScreenOffset = false;

        /// <summary>
        /// Also the Lerp factor in the quaternion overload of GetTargetAngularVelocity, where
        /// values of 1 or more take the full turn in one step.
        /// </summary>
        [Tooltip("Drag speed multiplier")]
        public float moveSpeed = 1f;

        /// <summary>
        /// The Lerp share of the remaining turn per step when aligning with normals, and the
        /// multiplier on the swept angle in the rotate modes.
        /// </summary>
        [Tooltip("Drag speed factor")]
        [Range(0f, 1f)]
        public float rotationSpeed = 0.2f;

        [Tooltip("Object's rotation will be alligned with current collider's normal")]
        public bool alignWithSurfaceNormals = false;

        /// <summary>
        /// The physics modes clamp the body's velocity to this value in StopDragging.
        /// </summary>
        [Tooltip("Max speed of rigidbody after release")]
        public float maxReleaseSpeed = 50f;
        /// <summary>
        /// Read as radians per second for a Rigidbody and as degrees per second for a Rigidbody2D.
        /// </summary>
        [Tooltip("Max angular speed of rigidbody after release")]
        public float maxReleaseAngularSpeed = 30f;

        [Tooltip("If you dont specify camera here, it will try to get Camera.main")]
        public Camera raycastCamera;

        [Tooltip("Keep it zero if you don't want to start drag right after touch")]
        public float startDistanceThreshold = 0f;

        [Tooltip("Max number of touches that can be used to drag")]
        public int maxTouches = 4;
    }
}
