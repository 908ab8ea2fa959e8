/*
 * Declares a store abstraction and a key-value interface for encrypted storage. Setup receives the
 * products for sale, and the outcome of setup, purchases and restores arrives through paired
 * success and failure events rather than return values.
 */
using System.Collections.Generic;

namespace DRATEREX.IAP.Base
{
    public interface IEncryptedDataClient
    {
        void SetString(string key, string value);

        string GetString(string key, string defaultValue = "");

        /// <summary>
        /// Use HasKey to tell a missing key apart from a key stored with GetString's default value.
        /// </summary>
        bool HasKey(string key);

        void DeleteKey(string key);
    }

    public interface IStore
    {
        event System.Action OnSetupSucceeded;
        event System.Action<List<IAPVendorData>> OnRestoringSucceeded;
        event System.Action<RestoreIAPBaseError> OnRestoringFailed;
        event System.Action<InitializeIAPBaseError> OnSetupFailed;
        event System.Action<IAPVendorData> OnPurchasingSucceeded;
        event System.Action<IAPVendorData, IAPBasePurchaseError> OnPurchasingFailed;

        void Setup(List<IAPVendorData> itemsSold);
        List<IAPVendorData> GetProducts();
        List<IAPVendorData> GetBoughtProducts();
        bool CanPurchase(IAPVendorData itemData);
        void Purchase(IAPVendorData itemData);
        void RestorePurchases();
        void ValidateSubscriptionPurchases(List<IAPVendorData> iapVendorData);
    }
}
