using System;

namespace DRATEREX.IAP.Overlay
{
    public interface IScheduler
    {
        /// <summary>
        /// Runs onTimeOver once after the delay; the returned id stops it.
        /// </summary>
        int WaitSeconds(float seconds, Action onTimeOver);

        void Stop(int id);
    }
}
