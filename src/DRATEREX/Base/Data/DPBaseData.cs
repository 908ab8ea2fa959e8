using UnityEngine;
using DRATEREX.Base.EventAggregator;
   
namespace DRATEREX.Base.Data
{
    /// <summary>
	/// All data controller class
	/// </summary>	
    public class DPBaseData
    {
        private string jsonData;               // Data that i read from resource folder in json format
        private DPBaseRuntimeCoreData coreData;  // All data as common presentable class

        private const string BaseRuntimeDataResource = "DPBaseRuntimeData";

        private static readonly string baseDataLogTag = "<color=orange>" + typeof(DPBaseData).Name + "</color>";

        public DPBaseData()
        {

        }

        /// <summary>
        /// Gets the Base Runtime Core Data.
        /// <para>@detail First, reads the runtime data resource to get initial values.</para>
        /// </summary>
        public DPBaseRuntimeCoreData GetRuntimeCoreData()
        {
            DPLogger.Log(baseDataLogTag, "Reading runtime core data.");
            // A fresh default object is set first so the device fields below still have a target
            // when the resource is missing or is not valid JSON text.
            coreData = new DPBaseRuntimeCoreData();

            // Read the runtime data resource in json format
            Object resource = Resources.Load(BaseRuntimeDataResource);
            jsonData = resource != null ? resource.ToString() : null;
            if (jsonData != null)
            {
                // FromJson replaces the default object, so every field absent from the resource
                // takes its type default instead.
                coreData = JsonUtility.FromJson<DPBaseRuntimeCoreData>(jsonData);
            }

            // Runs after the JSON load so the advertising values are written into the final
            // object, not a replaced one.
            ReadDeviceInformationData();
            return coreData;
        }

        private void ReadDeviceInformationData()
        {
            DPLogger.Log(baseDataLogTag, "Reading device information data.");
            // When the request cannot be made, the callback is called at once with an empty ID and
            // tracking off, so the fields are always set either way.
            if (!Application.RequestAdvertisingIdentifierAsync(OnRequestAdvertisingIdentifierComplete))
            {
                OnRequestAdvertisingIdentifierComplete(string.Empty, false, string.Empty);
            }
        }

        /// <summary>
        /// May run after GetRuntimeCoreData has returned, so callers can first see the advertising
        /// fields unset and later see them filled in on the same object.
        /// </summary>
        private void OnRequestAdvertisingIdentifierComplete(string advertisingId, bool trackingEnabled, string errorMsg)
        {
            coreData.deviceInformationData.advertisingIdentifier = advertisingId;
            coreData.deviceInformationData.advertisingIdentifierEnabled = trackingEnabled;
        }
    }
}
