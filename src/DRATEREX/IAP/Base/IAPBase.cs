/*
 * Coordinates in-app purchasing for a platform. Construction builds a storage helper and a setup
 * helper, and takes a store from the setup helper. Setup's result arrives through the setup
 * helper's callbacks. On success, the item list is rebuilt from the selected store's products and
 * saved to disk, and purchase and restore helpers are built over that store and list. Their
 * results are forwarded as this class's events. Item queries fall back to the disk cache when no
 * setup has happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRATEREX.Deploy.Platforms;
using UnityEngine.Purchasing;

namespace DRATEREX.IAP.Base
{
    public class IAPBase
    {
        private readonly SetupAction _setupAction;
        private readonly StorageAction _storageAction;
        /// <summary>
        /// Taken from the setup helper at construction, so it exists before Setup. Only
        /// ValidateSubscriptionPurchases uses it; purchases and restores use _selectedStore.
        /// </summary>
        private readonly IStore _store;

        private PurchaseAction _purchaseAction;
        private RestoreAction _restoreAction;
        /// <summary>
        /// Null until a successful setup or a lazy load from the disk cache. Each successful setup
        /// replaces it with a fresh database.
        /// </summary>
        private IAPItemDatabase _itemDatabase;
        private IStore _selectedStore;
        
        public IAPBase(IPlatform platform)
        {
            _storageAction = new StorageAction(new StorageIO());            
            _setupAction = new SetupAction(platform);
            _store = _setupAction.Store;
        }

        public event Action<List<IAPVendorData>> OnSetupWasSuccessful;
        public event Action<InitializeIAPBaseError> OnSetupWasUnsuccessful;

        public event Action<List<IAPVendorData>> OnRestoreSucceeded;
        public event Action OnRestoreFailed;

        public event Action<IAPVendorData> OnPurchaseSucceed;
        public event Action<IAPVendorData, IAPBasePurchaseError> OnPurchaseFailed;

        /// <summary>
        /// Loads the disk cache only while no database is held, and returns an empty list when
        /// there is neither a cache nor a setup. The returned list is a copy, so adding or removing
        /// entries leaves the database alone, but the item objects are shared.
        /// </summary>
        public List<IAPVendorData> GetMostUpdatedItemData()
        {
            List<IAPVendorData> data = new List<IAPVendorData>();
            if (_itemDatabase == null)
            {
                if (_storageAction.HasCache())
                {
                    _itemDatabase = _storageAction.LoadFromDisk();
                }
            }
            
            if (_itemDatabase != null)
            { 
                data = _itemDatabase.GetItems();
            }

            return data;
        }
        
        /// <summary>
        /// Whichever callback fires removes both handlers, so a later Setup after completion
        /// subscribes them again without doubling. The database passed here goes only to the setup
        /// helper; this class's own list is rebuilt from the store on success.
        /// </summary>
        public void Setup(IAPItemDatabase itemDatabase)
        {
            _setupAction.OnFailed += OnSetupFailed;
            _setupAction.OnSucceeded += OnSetupSucceeded;
            
            _setupAction.Setup(itemDatabase);
        }
        
        private void OnSetupFailed(InitializeIAPBaseError initializeError)
        {
            _setupAction.OnFailed -= OnSetupFailed;
            _setupAction.OnSucceeded -= OnSetupSucceeded;
            
            if (OnSetupWasUnsuccessful != null)
            {
                OnSetupWasUnsuccessful(initializeError);
            }
        }

        private void OnSetupSucceeded(IStore selectedStore)
        {
            _setupAction.OnFailed -= OnSetupFailed;
            _setupAction.OnSucceeded -= OnSetupSucceeded;
            
            _selectedStore = selectedStore;
            // Order matters: the database must be rebuilt before it is saved and before the
            // purchase helper is built around it.
            SynchronizeVendorData();
            _storageAction.StoreToDisk(_itemDatabase);
            SetupPurchaseAction();
            SetupRestoreAction();
            
            if (OnSetupWasSuccessful != null)
            {
                OnSetupWasSuccessful(_itemDatabase.GetItems());
            }
        } 

        /// <summary>
        /// Items held before, including cached ones, are dropped. Because AddItem skips repeated
        /// IDs, products A, B, A give a database holding A and B, with the first A kept.
        /// </summary>
        private void SynchronizeVendorData()
        {
            List<IAPVendorData> products = _selectedStore.GetProducts();
            List<IAPVendorData> updatedItemList = new List<IAPVendorData>();
            
            foreach (var product in products)
            {
                updatedItemList.Add(product);
            }

            _itemDatabase = new IAPItemDatabase();
            
            foreach (var item in updatedItemList)
            {
                _itemDatabase.AddItem(item);
            }
        }

        private void SetupPurchaseAction()
        {
            _purchaseAction = new PurchaseAction(_selectedStore, _itemDatabase);
            _purchaseAction.OnFailed += OnPurchasingFailed;
            _purchaseAction.OnSucceeded += OnPurchasingSucceeded;
        }

        private void SetupRestoreAction()
        {
            _restoreAction = new RestoreAction(_selectedStore);
            _restoreAction.OnFailed += OnRestoringFailed;
            _restoreAction.OnSucceeded += OnRestoringSucceeded;
        }

        /// <summary>
        /// Returns the immediate result; outcomes the purchase helper raises later arrive through
        /// OnPurchaseSucceed or OnPurchaseFailed.
        /// </summary>
        public IAPBasePurchaseError Purchase(string itemID)
        {
            // Before a successful setup no item is known to sell.
            return _purchaseAction != null ? _purchaseAction.Purchase(itemID) : IAPBasePurchaseError.ItemUnknown;
        }
        
        private void OnPurchasingFailed(IAPVendorData itemData, IAPBasePurchaseError purchaseError)
        {
            if (OnPurchaseFailed != null)
            {
                OnPurchaseFailed(itemData, purchaseError);
            }
        }
        
        private void OnPurchasingSucceeded(IAPVendorData itemData)
        {
            // Saves the same database instance the purchase helper was given, so the disk copy
            // matches its items before listeners are told.
            _storageAction.StoreToDisk(_itemDatabase);
            
            if (OnPurchaseSucceed != null)
            {
                OnPurchaseSucceed(itemData);
            }
        }
        
        public void Restore()
        {
            if (_restoreAction != null)
            {
                _restoreAction.Restore();
            }
            else
            {
                // Before a successful setup there is no store to restore from.
                OnRestoringFailed(RestoreIAPBaseError.NothingToRestore);
            }
        }
        
        private void OnRestoringFailed(RestoreIAPBaseError restoreError)
        {
            // The error value is only logged; OnRestoreFailed carries no argument.
            IAPBaseLogger.Log("Restoring of item failed: " + restoreError);

            if (OnRestoreFailed != null)
            {
                OnRestoreFailed();
            }
        }
        
        private void OnRestoringSucceeded(List<IAPVendorData> restoredItems)
        {
            IAPBaseLogger.Log("Restoring of item succeeded");

            if (OnRestoreSucceeded != null)
            {
                OnRestoreSucceeded(restoredItems);
            }
        }
        
        /// <summary>
        /// Before setup this answers from the disk cache. An unknown ID, or no data at all, gives
        /// false and a log line.
        /// </summary>
        public bool IsPurchased(string itemID)
        {
            bool isPurchased = false;
            
            List<IAPVendorData> allIAPItems = GetMostUpdatedItemData();
            IAPVendorData itemData = allIAPItems.FirstOrDefault(x => x.ID == itemID);
            
            if (itemData != null)
            {
                isPurchased = itemData.IsBought;
            }
            else
            {
                IAPBaseLogger.Log("The item " + itemID + " does not seem to be an existing item.");
            }

            return isPurchased;
        }

        /// <summary>
        /// Hands the current item list, which may come from the cache or be empty, to the store
        /// taken at construction.
        /// </summary>
        public void ValidateSubscriptionPurchases()
        {
            List<IAPVendorData> allIAPItems = GetMostUpdatedItemData();
            _store.ValidateSubscriptionPurchases(allIAPItems);
        }
    }
}
