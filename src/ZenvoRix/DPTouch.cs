/*
 * Holds the data of one touch in public mutable fields. Init refills an existing instance and
 * returns it, and Reset clears it back to defaults, so one object can be reused across touches.
 * startPosition comes from the position given at construction or in Init.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class DPTouch
    {
        public int fingerId;
        public TouchPhase touchPhase;
        public Vector2 touchPosition;
        public Vector2 deltaPosition;
        public float deltaTime;
        public bool isFake;
        public bool isOverUI;
        public DPRaycastReceiver raycastReceiver;
        public Vector2 startPosition;

        public DPTouch()
        {
            // int.MinValue marks a touch with no finger assigned; Reset uses the same value.
            fingerId = int.MinValue;
        }

        public DPTouch(int fingerId, TouchPhase touchPhase, Vector2 touchPosition, Vector2 deltaPosition, float deltaTime, bool isOverUI, bool isFake = false)
        {
            this.fingerId = fingerId;
            this.touchPhase = touchPhase;
            this.touchPosition = touchPosition;
            this.deltaPosition = deltaPosition;
            this.deltaTime = deltaTime;
            this.isOverUI = isOverUI;
            this.isFake = isFake;
            // Later writes to touchPosition leave startPosition unchanged, so it keeps where the
            // touch began.
            this.startPosition = touchPosition;
        }

        /// <summary>
        /// Init does not touch raycastReceiver, so a reused instance keeps its old receiver unless
        /// Reset ran first.
        /// </summary>
        public DPTouch Init(int fingerId, TouchPhase touchPhase, Vector2 touchPosition, Vector2 deltaPosition, float deltaTime, bool isOverUI, bool isFake = false)
        {
            this.fingerId = fingerId;
            this.touchPhase = touchPhase;
            this.touchPosition = touchPosition;
            this.deltaPosition = deltaPosition;
            this.deltaTime = deltaTime;
            this.isOverUI = isOverUI;
            this.isFake = isFake;
            this.startPosition = touchPosition;

            // Returning this lets a call initialize and use the touch in one expression, as in new
            // DPTouch().Init(...).
            return this;
        }

        public void Reset()
        {
            fingerId = int.MinValue;
            touchPhase = TouchPhase.Canceled;
            touchPosition = Vector2.zero;
            deltaPosition = Vector2.zero;
            deltaTime = 0;
            startPosition = Vector2.zero;
            isFake = false;
            isOverUI = false;
            raycastReceiver = null;
        }

        public override string ToString()
        {
            return "finger id : " + fingerId + "\ntouchPhase : " + touchPhase + "\ntouchPosition : " + touchPosition + "\ndeltaPosition : " + deltaPosition + "\ndeltaTime : " + deltaTime + "\nisOverUI : " + isOverUI + "\nisFake : " + isFake;
        }
    }
}
