using DRATEREX.IAP.Overlay;
using DRATEREX.IAP.Overlay.Data;

namespace DRATEREX.IAP.Overlay.UI
{
	/// <summary>
	/// Both the item and its fetched data are passed, so one handler can serve many items.
	/// </summary>
	public delegate void OnUIItemDataFetched (IUIItem item, BackendItemData data);

	public interface IUIItem : IUIElement
	{
		string ID
		{
			get;
			set;
		}

		ItemSize ItemSize
		{
			get;
		}

		//no need to make it writable
		IUILabel Title
		{
			get;
		}

		//no need to make it writable
		IUILabel Description
		{
			get;
		}

		//no need to make it writable
		IUILabel BonusText
		{
			get;
		}

		//no need to make it writable
		IUIButton BuyButton
		{
			get;
		}

		//no need to make it writable
		IUIButton VideoButton
		{
			get;
		}

		//no need to make it writable
		IUIImage Image
		{
			get;
		}

		//no need to make it writable
		IUISticker Sticker
		{
			get;
		}

		/// <summary>
		/// Write-only: callers set the placement but cannot read it back through this interface.
		/// </summary>
		ItemPlacement Placement
		{
			set;
		}

		bool GreyedOut
		{
			get;
			set;
		}

		void Recycle();
		void ShowVideoButton();
	}
}
