/*
 * Serializable test mode state, an enabled flag and a tier, readable publicly but written only
 * through the explicit setter interface, as DPBaseTestModeDataManager does just before each save.
 */
using UnityEngine;

namespace DRATEREX.Base.TestMode.Services {
    [System.Serializable]
    public class DPBaseTestModeData : IDPBaseTestModeDataSetter {
        [SerializeField]
        bool isTestModeEnabled = false;
        [SerializeField]
        DPBaseTestModeTierType testModeTierType;
        public bool IsTestModeEnabled => isTestModeEnabled;
        public DPBaseTestModeTierType TestModeTierType => testModeTierType;
        bool IDPBaseTestModeDataSetter.IsTestModeEnabled { set => isTestModeEnabled = value; }
        DPBaseTestModeTierType IDPBaseTestModeDataSetter.TestModeTierType { set => testModeTierType = value; }
    }
}
