/*
 * Writes prefixed messages to the console, but only while logging is switched on through Toggle.
 */
using System;

namespace DRATEREX.IAP.Overlay
{
    public class InternalLogger : ILogger
    {
        public bool Enabled { get; private set; }

        public void Toggle(bool enabled)
        {
            Enabled = enabled;
        }

        public void Log(string logMessage)
        {
            if (Enabled) Console.WriteLine("DPIAP --> " + logMessage);
        }
    }
}
