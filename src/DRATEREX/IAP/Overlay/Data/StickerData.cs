using UnityEngine;

namespace DRATEREX.IAP.Overlay.Data {
    /// <summary>
    /// Sticker data structure (used for the exclamation point parameter only at the moment)
    /// </summary>
    public class StickerData {
        /// <summary>
        /// Enabled or not
        /// </summary>
        public bool IsEnable;
        /// <summary>
        /// Style & Text data of the sticker
        /// </summary>
        public LabelData LabelData;
        /// <summary>
        /// Misspelled name is part of the data shape; renaming it would break anything bound to
        /// this field name.
        /// </summary>
        public Color BackgroudColor;
    }
}
