/*
 * Tests IAPBase against the BillingService fake, whose MarkPaid decides whether the store pays for
 * an id, and against the JSON item cache under persistentDataPath. xUnit builds a new class
 * instance for each test, so the constructor resets the engine and the store before every test.
 * Setup raises a success or failure event and writes the cache, which a new IAPBase with no Setup
 * then reads back. Purchase returns an immediate error for requests it refuses at once; otherwise
 * it returns None and reports the outcome through OnPurchaseSucceed or OnPurchaseFailed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRATEREX.IAP.Base;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests.DRATEREX.IAP
{
    public class IAPBaseTests
    {
        private const string Hat = "pet.hat", Coins = "coins", Club = "club";

        public IAPBaseTests()
        {
            EngineHost.Reset();
            BillingService.Reset();
        }

        /// <summary>
        /// The cache file that the tests delete or overwrite to act out a reinstall or a corrupt
        /// save.
        /// </summary>
        private static string CachePath => Path.Combine(Application.persistentDataPath, "DPIAPItemDatabase.json");

        private static IAPBase SetUpShop()
        {
            var database = new IAPItemDatabase();
            database.AddItem(new IAPVendorData("Hat", "0.99", ProductType.NonConsumable, Hat));
            // 0 converts to ProductType's first member, Consumable, the kind the consumable test
            // below relies on.
            database.AddItem(new IAPVendorData("Coins", "1.99", 0, Coins));
            database.AddItem(new IAPVendorData("Club", "2.99", ProductType.Subscription, Club));
            var iap = new IAPBase(null);
            iap.Setup(database);
            return iap;
        }

        [Fact]
        public void PurchaseFlow_SetupIsCachedAndOnlyAPaidPurchaseIsKept()
        {
            var database = new IAPItemDatabase();
            database.AddItem(new IAPVendorData("Hat", "0.99", ProductType.NonConsumable, Hat));
            database.AddItem(new IAPVendorData("Coins", "1.99", ProductType.Consumable, Coins));
            var iap = new IAPBase(null);
            List<IAPVendorData> products = null;
            iap.OnSetupWasSuccessful += items => products = items;
            iap.Setup(database);
            Assert.Equal(new[] { Hat, Coins }, products.Select(item => item.ID));
            // A fresh IAPBase that never ran Setup lists the same ids in the same order, which
            // shows Setup wrote them to the cache.
            Assert.Equal(new[] { Hat, Coins }, new IAPBase(null).GetMostUpdatedItemData().Select(item => item.ID));

            var failure = IAPBasePurchaseError.None;
            IAPVendorData bought = null;
            iap.OnPurchaseFailed += (item, error) => failure = error;
            iap.OnPurchaseSucceed += item => bought = item;
            // An unknown id is refused at once. A known but unpaid item is accepted (None) and
            // then fails through the event with NotPaid.
            Assert.Equal(IAPBasePurchaseError.ItemUnknown, iap.Purchase("nothing"));
            Assert.Equal(IAPBasePurchaseError.None, iap.Purchase(Hat));
            Assert.Equal(IAPBasePurchaseError.NotPaid, failure);
            Assert.False(iap.IsPurchased(Hat));

            BillingService.MarkPaid(Hat);
            iap.Purchase(Hat);
            Assert.Equal(Hat, bought.ID);
            Assert.True(iap.IsPurchased(Hat));
            // After a paid purchase the cache marks the item bought and keeps the receipt the
            // success event carried.
            var cached = new IAPBase(null).GetMostUpdatedItemData().First(item => item.ID == Hat);
            Assert.True(cached.IsBought);
            Assert.Equal(bought.Receipt, cached.Receipt);
        }

        [Fact]
        public void Setup_FailsWithoutItemsCachesNothingAndLeavesPurchaseAndRestoreFailing()
        {
            var iap = new IAPBase(null);
            InitializeIAPBaseError? failure = null;
            iap.OnSetupWasUnsuccessful += error => failure = error;
            // An empty database fails Setup with NoProductsAvailable and writes no items. Every id
            // stays unknown afterwards, and Restore reports one failure.
            iap.Setup(new IAPItemDatabase());
            Assert.Equal(InitializeIAPBaseError.NoProductsAvailable, failure);
            Assert.Empty(iap.GetMostUpdatedItemData());

            var restoreFailures = 0;
            iap.OnRestoreFailed += () => restoreFailures++;
            Assert.Equal(IAPBasePurchaseError.ItemUnknown, iap.Purchase(Hat));
            iap.Restore();
            Assert.Equal(1, restoreFailures);
        }

        [Fact]
        public void Purchase_BoughtItemIsRefusedAndAConsumableUsesUpItsPayment()
        {
            var iap = SetUpShop();
            BillingService.MarkPaid(Hat);
            iap.Purchase(Hat);
            // An owned non-consumable is refused at once with CannotPurchase.
            Assert.Equal(IAPBasePurchaseError.CannotPurchase, iap.Purchase(Hat));

            var failures = new List<IAPBasePurchaseError>();
            var boughtCount = 0;
            iap.OnPurchaseFailed += (item, error) => failures.Add(error);
            iap.OnPurchaseSucceed += item => boughtCount++;
            BillingService.MarkPaid(Coins);
            iap.Purchase(Coins);
            // One MarkPaid covers one consumable purchase. The second attempt fails with NotPaid,
            // and the item never counts as purchased.
            iap.Purchase(Coins);
            Assert.Equal(1, boughtCount);
            Assert.Equal(new[] { IAPBasePurchaseError.NotPaid }, failures);
            Assert.False(iap.IsPurchased(Coins));
        }

        [Fact]
        public void Restore_FailsWithNothingOwnedAndReturnsOwnedItemsAfterReinstall()
        {
            var iap = SetUpShop();
            var failures = 0;
            iap.OnRestoreFailed += () => failures++;
            iap.Restore();
            Assert.Equal(1, failures);

            BillingService.MarkPaid(Hat);
            BillingService.MarkPaid(Coins);
            iap.Purchase(Hat);
            iap.Purchase(Coins);
            // With the cache deleted, a new Setup still reports Hat as owned, so ownership comes
            // back from the store. Restore returns only Hat, not the consumed Coins.
            File.Delete(CachePath);
            iap = SetUpShop();
            Assert.True(iap.IsPurchased(Hat));
            List<IAPVendorData> restored = null;
            iap.OnRestoreSucceeded += items => restored = items;
            iap.Restore();
            Assert.Equal(new[] { Hat }, restored.Select(item => item.ID));
        }

        [Fact]
        public void ValidateSubscriptionPurchases_DropsASubscriptionTheStoreNoLongerHolds()
        {
            BillingService.MarkPaid(Club);
            SetUpShop().Purchase(Club);
            // The store forgets the subscription while the cache still records it. Only
            // ValidateSubscriptionPurchases removes it.
            BillingService.Reset();
            var iap = new IAPBase(null);
            Assert.True(iap.IsPurchased(Club));
            iap.ValidateSubscriptionPurchases();
            Assert.False(iap.IsPurchased(Club));
        }

        [Fact]
        public void GetMostUpdatedItemData_UnreadableCacheCountsAsNone()
        {
            // A cache that is not valid JSON yields an empty list rather than an exception.
            File.WriteAllText(CachePath, "{ not json");
            Assert.Empty(new IAPBase(null).GetMostUpdatedItemData());
        }
    }
}
