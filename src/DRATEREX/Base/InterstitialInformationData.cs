/*
 * Interstitial module settings that add only their own module key.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public class InterstitialInformationData : ModuleInformationData {
        public override string ModuleKey => "DPInterstitial";
    }
}
