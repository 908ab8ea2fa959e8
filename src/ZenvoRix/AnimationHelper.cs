using UnityEngine;

namespace ZenvoRix
{
    public static class AnimationHelper
    {
        /// <summary>
        /// Animation has no speed of its own, so every clip state gets the speed; 0 holds the
        /// current pose and 1 plays on from it.
        /// </summary>
        public static void SetPlaySpeed(Animation animation, float speed)
        {
            foreach (AnimationState state in animation)
            {
                state.speed = speed;
            }
        }
    }
}
