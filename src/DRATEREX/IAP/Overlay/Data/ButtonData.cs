using UnityEngine;

namespace DRATEREX.IAP.Overlay.Data {
	/// <summary>
	/// Data about the buy button behaviour (colors)
	/// </summary>
	public class ButtonData {
		/// <summary>
		/// Text and text color of the button, paired with its own background color.
		/// </summary>
		public LabelData LabelData;
		public Color BackgroundColor;
	}
}
