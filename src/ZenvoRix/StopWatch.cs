/*
 * Measures real seconds since construction or the last Reset, unaffected by time scale, by
 * subtracting a stored start from Time.realtimeSinceStartup.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class StopWatch
    {
        private float lastTime;

        public StopWatch()
        {
            Reset();
        }

        public void Reset()
        {
            lastTime = Time.realtimeSinceStartup;
        }

        public float GetTime()
        {
            return Time.realtimeSinceStartup - lastTime;
        }
    }
}
