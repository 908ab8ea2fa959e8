/*
 * Asks the store to restore earlier purchases and relays its one answer. Restore subscribes to the
 * store's two restore events, and each handler removes both before raising OnSucceeded with the
 * restored items or OnFailed with the error.
 */
using System;
using System.Collections.Generic;

namespace DRATEREX.IAP.Base
{
    public class RestoreAction
    {
        private readonly IStore _store;

        public event Action<RestoreIAPBaseError> OnFailed;
        public event Action<List<IAPVendorData>> OnSucceeded;

        public RestoreAction(IStore store)
        {
            _store = store;
        }

        public void Restore()
        {
            // Removing first keeps a repeated Restore before the answer from adding the handlers
            // twice; removing handlers that were never added does nothing.
            Unsubscribe();
            _store.OnRestoringSucceeded += HandleOnRestoringSucceeded;
            _store.OnRestoringFailed += HandleOnRestoringFailed;
            _store.RestorePurchases();
        }

        private void Unsubscribe()
        {
            _store.OnRestoringSucceeded -= HandleOnRestoringSucceeded;
            _store.OnRestoringFailed -= HandleOnRestoringFailed;
        }

        private void HandleOnRestoringSucceeded(List<IAPVendorData> restoredItems)
        {
            Unsubscribe();
            OnSucceeded?.Invoke(restoredItems);
        }

        private void HandleOnRestoringFailed(RestoreIAPBaseError error)
        {
            Unsubscribe();
            OnFailed?.Invoke(error);
        }
    }
}
