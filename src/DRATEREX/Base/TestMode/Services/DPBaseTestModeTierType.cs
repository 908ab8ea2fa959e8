/*
 * Test mode tiers; Production is the only one, with value 0.
 */
namespace DRATEREX.Base.TestMode.Services {
    public enum DPBaseTestModeTierType {
        Production
    }
}
