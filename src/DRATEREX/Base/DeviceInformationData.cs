/*
 * Plain holder for an advertising identifier and its enabled state.
 */
namespace DRATEREX.Base {
    public class DeviceInformationData {
        public string advertisingIdentifier;
        public bool advertisingIdentifierEnabled;
    }
}
