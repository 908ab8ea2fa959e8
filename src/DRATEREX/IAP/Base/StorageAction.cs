using UnityEngine;

namespace DRATEREX.IAP.Base
{
    /// <summary>
    /// Caches the item database as JSON, so bought items are known before the store is set up.
    /// </summary>
    public class StorageAction
    {
        private const string FileName = "DPIAPItemDatabase.json";

        private readonly StorageIO _io;

        public StorageAction(StorageIO io)
        {
            _io = io;
        }

        public bool HasCache()
        {
            return _io.Exists(FileName);
        }

        /// <summary>
        /// An unreadable cache gives null, as if there were none.
        /// </summary>
        public IAPItemDatabase LoadFromDisk()
        {
            try
            {
                return JsonUtility.FromJson<IAPItemDatabase>(_io.Read(FileName));
            }
            catch (System.Exception e)
            {
                IAPBaseLogger.Log("Reading the cached item database failed: " + e.Message);
                return null;
            }
        }

        public void StoreToDisk(IAPItemDatabase itemDatabase)
        {
            _io.Write(FileName, JsonUtility.ToJson(itemDatabase));
        }
    }
}
