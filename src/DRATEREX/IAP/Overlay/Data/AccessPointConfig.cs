namespace DRATEREX.IAP.Overlay.Data {
	// ReSharper disable once InconsistentNaming
	/// <summary>
	/// Hold configuration for each AccessPoint.
	/// </summary>
	public class AccessPointConfig {
		/// <summary>
		/// Matched exactly by GetAccessPointConfig, so IDs must be unique per item or later entries
		/// win.
		/// </summary>
		public string ID;
		public int Placement;
		public ItemSize ItemSize;
		public LabelData Title;
		public LabelData Description;
		public ButtonData BuyButtonData;
		public string ImagePath;
		public string VideoPath;
		public StickerData Sticker;
	}
}
