/*
 * Logger for the IAP overlay that always reports itself as enabled and forwards each message to
 * DPLogger.Log, prefixed with a light-blue tag.
 */
using DRATEREX.Base;
using JetBrains.Annotations;

namespace DRATEREX.IAP.Overlay.Unity
{
    [UsedImplicitly]
    public class IAPLogger : ILogger
    {
        private static readonly string LogTag = $"<color=lightblue>{nameof(IAPLogger)}</color>";

        public bool Enabled => true;

        /// <summary>
        /// The requested state is ignored; the call only logs a notice.
        /// </summary>
        public void Toggle(bool enabled) =>
            Log(nameof(IAPLogger) + " is always enabled and depends on if test mode is activated or not in DPBase.");

        public void Log(string logMessage) => DPLogger.Log(LogTag + " : " + logMessage);
    }
}
