using DRATEREX.Base;
using UnityEngine;

namespace DRATEREX
{
    /// <summary>
    /// SDK log: lines are written only while DPBase's test mode is on.
    /// </summary>
    public static class DPLogger
    {
        public static void Log(string tag, string message)
        {
            Log(tag + " : " + message);
        }

        public static void Log(string message)
        {
            // While DPBase is still starting its test mode manager is not there yet, and nothing is written.
            var testModeDataManager = DPBase.Instance.TestModeDataManager;
            if (testModeDataManager != null && testModeDataManager.Data.IsTestModeEnabled)
            {
                Debug.Log(message);
            }
        }
    }
}
