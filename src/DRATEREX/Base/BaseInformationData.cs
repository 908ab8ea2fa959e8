/*
 * Serializable global switches; forceTestModeOn is read when the test mode manager starts.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public class BaseInformationData {
        public bool killOutgoingTraffic;
        public bool killParentsLock;
        public bool forceTestModeOn;
    }
}
