using System.Collections.Generic;

namespace DRATEREX.IAP {
    /// <summary>
    /// Callback that the IAPManager will send when operations succeed
    /// </summary>
    public interface IIAPListener {
        void DoSetupCompleted();
        void DoToggleStoreUI(bool isOpen);
        void DoItemBought(string id);
        /// <summary>
        /// All restored identifiers arrive in one call, not one call per item.
        /// </summary>
        void DoItemsRestored(List<string> ids);
    }
}
