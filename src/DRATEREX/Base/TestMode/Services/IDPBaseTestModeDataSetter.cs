/*
 * Write-only switches: whether test mode is on, and its tier.
 */
namespace DRATEREX.Base.TestMode.Services {
    public interface IDPBaseTestModeDataSetter {
        bool IsTestModeEnabled { set; }
        DPBaseTestModeTierType TestModeTierType { set; }
    }
}
