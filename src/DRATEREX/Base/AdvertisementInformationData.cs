/*
 * Serializable advertisement module settings with a test-ads flag, keyed DPAdvertisement.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public class AdvertisementInformationData : ModuleInformationData {
        public bool useTestAds;

        public override string ModuleKey => "DPAdvertisement";
    }
}
