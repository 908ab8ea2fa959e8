/*
 * Serializable text-and-color pair for a test mode button, readable publicly and written only
 * through the explicit setter interface.
 */
using UnityEngine;

namespace DRATEREX.Base.TestMode.Services {
    [System.Serializable]
    public struct DPBaseTestModeButtonConfig : IDPBaseTestModeButtonConfigSetter {
        [SerializeField] string buttonText;
        [SerializeField] Color buttonColor;

        public string ButtonText => buttonText;
        public Color ButtonColor => buttonColor;
        /// <summary>
        /// Because this is a struct, casting a copy to the setter interface boxes it, so writes
        /// change the boxed copy.
        /// </summary>
        string IDPBaseTestModeButtonConfigSetter.ButtonText { set => buttonText = value; }
        Color IDPBaseTestModeButtonConfigSetter.ButtonColor { set => buttonColor = value; }
    }
}
