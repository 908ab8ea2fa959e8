using System;

namespace DRATEREX.IAP.Base
{
    public class PurchaseAction
    {
        private readonly IStore _store;
        private readonly IAPItemDatabase _itemDatabase;

        public event Action<IAPVendorData, IAPBasePurchaseError> OnFailed;
        public event Action<IAPVendorData> OnSucceeded;

        public PurchaseAction(IStore store, IAPItemDatabase itemDatabase)
        {
            _store = store;
            _itemDatabase = itemDatabase;
        }

        /// <summary>
        /// An unknown item or one the store refuses gives its error at once and no event;
        /// otherwise the store's answer arrives through OnSucceeded or OnFailed.
        /// </summary>
        public IAPBasePurchaseError Purchase(string itemID)
        {
            IAPVendorData item = _itemDatabase.GetItemDataFromId(itemID);
            if (item == null)
            {
                return IAPBasePurchaseError.ItemUnknown;
            }

            if (!_store.CanPurchase(item))
            {
                return IAPBasePurchaseError.CannotPurchase;
            }

            // Removed first, so a second purchase before the answer does not double the handlers.
            Unsubscribe();
            _store.OnPurchasingSucceeded += HandleOnPurchasingSucceeded;
            _store.OnPurchasingFailed += HandleOnPurchasingFailed;
            _store.Purchase(item);
            return IAPBasePurchaseError.None;
        }

        private void Unsubscribe()
        {
            _store.OnPurchasingSucceeded -= HandleOnPurchasingSucceeded;
            _store.OnPurchasingFailed -= HandleOnPurchasingFailed;
        }

        private void HandleOnPurchasingSucceeded(IAPVendorData boughtItem)
        {
            Unsubscribe();
            // SetItemBought keeps only non-consumables and subscriptions marked as bought.
            IAPVendorData item = _itemDatabase.GetItemDataFromId(boughtItem.ID);
            item.SetItemBought(true);
            item.SetReceipt(boughtItem.Receipt);
            OnSucceeded?.Invoke(item);
        }

        private void HandleOnPurchasingFailed(IAPVendorData item, IAPBasePurchaseError error)
        {
            Unsubscribe();
            OnFailed?.Invoke(item, error);
        }
    }
}
