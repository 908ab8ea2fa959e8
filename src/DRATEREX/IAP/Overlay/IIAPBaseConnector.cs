using System.Collections.Generic;
using DRATEREX.IAP.Base;
using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Promises;

namespace DRATEREX.IAP.Overlay
{
	/// <summary>
	/// Unlike IStore, this works with item ID strings and reports a purchase error both as a return
	/// value and through OnPurchaseFailed.
	/// </summary>
	public interface IIAPBaseConnector
	{
		event System.Action<List<string>> OnRestoreSucceeded;
		/// <summary>
		/// A restore failure carries no error detail, unlike a purchase failure.
		/// </summary>
		event System.Action OnRestoreFailed;
		event System.Action<string> OnPurchaseSucceed;
		event System.Action<string, IAPBasePurchaseError> OnPurchaseFailed;

        /// <summary>
        /// Setup finishes only when its returned promise resolves, so check this before calling
        /// PurchaseItem.
        /// </summary>
        bool IsSetup { get; }

        List<IAPVendorData> GetMostUpdatedItemData();

		/// <summary>
		/// creates IAPBaseItem instances for all the items given in the argument and returns a promise that is resolved after all data has been retrieved from the server
		/// </summary> 
		Promise<List<IAPVendorData>> Setup(IAPBackendData iapData);

		/// <summary>
		/// purchases an item that has been setup before. 
		/// </summary> 
		IAPBasePurchaseError PurchaseItem(string itemID);

		/// <summary>
		/// if the user has deleted the APP and reinstalls it, the IAP items need to be restored as default values as localSaveTracker is empty
		/// </summary>
		void Restore();

        bool HasPurchasedItem(string itemID);

        bool CurrentPlatformUsesBackendPrices();


        void ValidateSubscriptionPurchases();
	}
}
