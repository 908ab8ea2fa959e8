/*
 * Wraps a billing service around a fixed list of products. Setup copies the caller's list and
 * marks the products the service holds receipts for, then raises a success or failure event.
 * Purchase, RestorePurchases and ValidateSubscriptionPurchases each ask BillingService
 * synchronously. They write the results into the IAPVendorData objects themselves, which are the
 * same objects the caller passed in. MarkOwnedProducts is the shared path for setup and restore.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace DRATEREX.IAP.Base
{
    /// <summary>
    /// Sells the items through the Unity IAP billing service; its answers arrive before each call returns.
    /// </summary>
    public class UnityIAPStore : IStore
    {
        /// <summary>
        /// Starts empty, so GetProducts, GetBoughtProducts and CanPurchase return nothing until
        /// Setup replaces the list.
        /// </summary>
        private List<IAPVendorData> _products = new List<IAPVendorData>();

        public event Action OnSetupSucceeded;
        public event Action<List<IAPVendorData>> OnRestoringSucceeded;
        public event Action<RestoreIAPBaseError> OnRestoringFailed;
        public event Action<InitializeIAPBaseError> OnSetupFailed;
        public event Action<IAPVendorData> OnPurchasingSucceeded;
        public event Action<IAPVendorData, IAPBasePurchaseError> OnPurchasingFailed;

        /// <summary>
        /// Items the user owns come back marked as bought with their receipts.
        /// </summary>
        public void Setup(List<IAPVendorData> itemsSold)
        {
            // An empty item list fails setup without asking the billing service.
            if (itemsSold.Count == 0)
            {
                OnSetupFailed?.Invoke(InitializeIAPBaseError.NoProductsAvailable);
                return;
            }

            // A new list, so later changes to the caller's list do not reach the store, though the
            // items inside are the same objects.
            _products = new List<IAPVendorData>(itemsSold);
            MarkOwnedProducts();
            OnSetupSucceeded?.Invoke();
        }

        public List<IAPVendorData> GetProducts()
        {
            return new List<IAPVendorData>(_products);
        }

        public List<IAPVendorData> GetBoughtProducts()
        {
            return _products.FindAll(product => product.IsBought);
        }

        public bool CanPurchase(IAPVendorData itemData)
        {
            // An item not passed to Setup, or one already marked bought, cannot be purchased.
            return _products.Contains(itemData) && !itemData.IsBought;
        }

        public void Purchase(IAPVendorData itemData)
        {
            string receipt = BillingService.Purchase(itemData.ID);
            // A null receipt from the service means the payment did not go through, and the item
            // is left unchanged.
            if (receipt == null)
            {
                OnPurchasingFailed?.Invoke(itemData, IAPBasePurchaseError.NotPaid);
                return;
            }

            itemData.SetReceipt(receipt);
            OnPurchasingSucceeded?.Invoke(itemData);
        }

        public void RestorePurchases()
        {
            // All receipts are read again, and items already marked are returned again, so a
            // second restore still succeeds.
            List<IAPVendorData> restoredItems = MarkOwnedProducts();
            if (restoredItems.Count == 0)
            {
                OnRestoringFailed?.Invoke(RestoreIAPBaseError.NothingToRestore);
                return;
            }

            OnRestoringSucceeded?.Invoke(restoredItems);
        }

        /// <summary>
        /// A subscription stays bought only while the billing service holds its receipt.
        /// </summary>
        public void ValidateSubscriptionPurchases(List<IAPVendorData> iapVendorData)
        {
            Dictionary<string, string> receipts = BillingService.Restore();
            foreach (var item in iapVendorData)
            {
                // Only subscriptions are checked, and other product types keep their state.
                if (item.TypeOfProduct != ProductType.Subscription) continue;

                // With no receipt for the id, receipt stays null, which clears both the bought
                // flag and the stored receipt.
                receipts.TryGetValue(item.ID, out string receipt);
                item.SetItemBought(receipt != null);
                item.SetReceipt(receipt);
            }
        }

        /// <summary>
        /// Consumables are used up when bought, so only the other products can be owned.
        /// </summary>
        private List<IAPVendorData> MarkOwnedProducts()
        {
            Dictionary<string, string> receipts = BillingService.Restore();
            // For example, with receipts for a Consumable A and a NonConsumable B, only B is
            // returned and marked; a product without a receipt is left as it was.
            List<IAPVendorData> owned = _products.FindAll(product =>
                product.TypeOfProduct != ProductType.Consumable && receipts.ContainsKey(product.ID));
            foreach (var product in owned)
            {
                product.SetItemBought(true);
                // The key is present because the filter above checked ContainsKey.
                product.SetReceipt(receipts[product.ID]);
            }
            return owned;
        }
    }
}
