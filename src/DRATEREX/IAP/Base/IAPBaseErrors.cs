namespace DRATEREX.IAP.Base
{
    public enum InitializeIAPBaseError
    {
        /// <summary>
        /// None of the items to sell is known to the store.
        /// </summary>
        NoProductsAvailable
    }

    /// <summary>
    /// Purchase returns None when the store was asked; the store's answer comes later through the events.
    /// </summary>
    public enum IAPBasePurchaseError
    {
        None,
        ItemUnknown,
        /// <summary>
        /// The store refuses the item, e.g. a non-consumable that is already bought.
        /// </summary>
        CannotPurchase,
        NotPaid
    }

    public enum RestoreIAPBaseError
    {
        NothingToRestore
    }
}
