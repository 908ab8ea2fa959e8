using System;

namespace DRATEREX.Base.Data
{
    /// <summary>
    /// Runtime data read from the "DPBaseRuntimeData" resource.
    /// </summary>
    [Serializable]
    public class DPBaseRuntimeCoreData
    {
        public BaseInformationData baseInformationData = new BaseInformationData();
        // Not serializable: filled from the device, never from the resource.
        public DeviceInformationData deviceInformationData = new DeviceInformationData();
    }
}
