/*
 * Serializable in-app purchase module settings carrying store app and developer IDs plus public
 * and private payment keys.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public class IAPInformationData : ModuleInformationData {
        public string huaweiAppID;
        public string huaweiCPID;
        public string huaweiPublicPaymentKey;
        public string huaweiPrivatePaymentKey;

        public override string ModuleKey => "DPIAP";
    }
}
