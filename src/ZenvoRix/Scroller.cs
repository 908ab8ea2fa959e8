using UnityEngine;

namespace ZenvoRix
{
    /// <summary>
    /// Turns pointer samples into the offset to add to a content each frame: it follows the pointer
    /// while touched, coasts after release and slows to a stop, and keeps the content inside the
    /// view (or the view covered, when the content is larger) on x and y. Positions and bounds may
    /// be in any unit, e.g. world units (ColliderScroller) or screen pixels (UIScrollView).
    /// </summary>
    public class Scroller
    {
        private readonly Vector2 minOffset;
        private readonly Vector2 maxOffset;
        private readonly float maxSpeed;
        private readonly float deceleration;

        private Vector2 offset;
        private Vector2 velocity;
        private Vector2 lastPosition;
        private bool touched;

        /// <param name="maxSpeed">The top speed the content keeps after release, in units per second.</param>
        /// <param name="deceleration">How fast the content slows after release, in units per second squared.</param>
        public Scroller(Bounds viewBounds, Bounds contentBounds, float maxSpeed, float deceleration)
        {
            // The content may move by up to the gap between its edges and the view's edges; the
            // start position (offset 0) always stays allowed, so an axis that is not scrolled never
            // drifts.
            Vector2 toMin = viewBounds.min - contentBounds.min;
            Vector2 toMax = viewBounds.max - contentBounds.max;
            minOffset = new Vector2(Mathf.Min(0f, Mathf.Min(toMin.x, toMax.x)), Mathf.Min(0f, Mathf.Min(toMin.y, toMax.y)));
            maxOffset = new Vector2(Mathf.Max(0f, Mathf.Max(toMin.x, toMax.x)), Mathf.Max(0f, Mathf.Max(toMin.y, toMax.y)));
            this.maxSpeed = maxSpeed;
            this.deceleration = deceleration;
        }

        public void DoTouch(Vector2 position)
        {
            touched = true;
            lastPosition = position;
            velocity = Vector2.zero;
        }

        public void DoUntouch()
        {
            touched = false;
        }

        /// <summary>
        /// Called every frame; position is read only while touched.
        /// </summary>
        public Vector2 DoUpdate(Vector2 position, float deltaTime)
        {
            Vector2 move;
            if (touched)
            {
                move = position - lastPosition;
                lastPosition = position;
                if (deltaTime > 0f)
                {
                    velocity = Vector3.ClampMagnitude(move / deltaTime, maxSpeed);
                }
            }
            else
            {
                float speed = Mathf.Max(0f, velocity.magnitude - deceleration * deltaTime);
                velocity = velocity.normalized * speed;
                move = velocity * deltaTime;
            }

            Vector2 target = offset + move;
            Vector2 clamped = new Vector2(Mathf.Clamp(target.x, minOffset.x, maxOffset.x), Mathf.Clamp(target.y, minOffset.y, maxOffset.y));
            // Reaching an edge stops the motion along that axis.
            if (clamped.x != target.x)
            {
                velocity.x = 0f;
            }
            if (clamped.y != target.y)
            {
                velocity.y = 0f;
            }

            move = clamped - offset;
            offset = clamped;
            return move;
        }
    }
}
