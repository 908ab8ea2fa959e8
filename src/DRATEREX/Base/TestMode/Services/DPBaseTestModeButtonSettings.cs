/*
 * Asset holding the test mode button's text and color for the enabled and disabled states, exposed
 * through read-only getters.
 */
using UnityEngine;

namespace DRATEREX.Base.TestMode.Services {
    public class DPBaseTestModeButtonSettings : ScriptableObject {
        [SerializeField] DPBaseTestModeButtonConfig enabledButtonConfig;
        [SerializeField] DPBaseTestModeButtonConfig disabledButtonConfig;

        public DPBaseTestModeButtonConfig EnabledButtonConfig => enabledButtonConfig;
        public DPBaseTestModeButtonConfig DisabledButtonConfig => disabledButtonConfig;
    }
}
