/*
 * Serializable cross-promotion module settings storing an integer overlay mode, keyed
 * DPCrosspromotion.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public class CrossPromotionInformationData : ModuleInformationData {
        public int overlayMode;

        public override string ModuleKey => "DPCrosspromotion";
    }
}
