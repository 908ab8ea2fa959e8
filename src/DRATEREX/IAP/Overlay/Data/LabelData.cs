using UnityEngine;

namespace DRATEREX.IAP.Overlay.Data {
    /// <summary>
    /// Data structure for TextField
    /// </summary>
    public class LabelData {
        /// <summary>
        /// Text
        /// </summary>
        public string Text;
        /// <summary>
        /// Text's color
        /// </summary>
        public Color TextColor;
    }
}
