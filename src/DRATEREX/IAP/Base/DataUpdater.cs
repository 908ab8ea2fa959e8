namespace DRATEREX.IAP.Base
{
    public static class DataUpdater
    {
        /// <summary>
        /// Format version of the cached IAPItemDatabase; raise it when the saved fields change.
        /// </summary>
        private const int LastVersion = 1;

        public static int GetLastVersion()
        {
            return LastVersion;
        }
    }
}
