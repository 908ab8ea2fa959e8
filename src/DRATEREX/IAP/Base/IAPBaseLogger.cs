/*
 * Prefixes messages with a light-blue class-name tag, then forwards them to DPLogger.
 */
namespace DRATEREX.IAP.Base {
	public static class IAPBaseLogger {
		private static readonly string LogTag = "<color=lightblue>" + typeof(IAPBaseLogger).Name + "</color>";

		public static void Log(string logMessage) {
			DPLogger.Log(LogTag + " : " + logMessage);
		}
	}
}
