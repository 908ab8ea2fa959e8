/*
 * Write-only settings for a test-mode button's label and colour.
 */
using UnityEngine;

namespace DRATEREX.Base.TestMode.Services {
    public interface IDPBaseTestModeButtonConfigSetter {
        string ButtonText { set; }
        Color ButtonColor { set; }
    }
}
