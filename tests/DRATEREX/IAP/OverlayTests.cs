/*
 * Holds TestItem, a view double that ImageLoadingTests also uses, and tests for the overlay's
 * small parts: the nullable listener, backend lookups, exception messages, the shop entrance
 * controller and the item pool. In the shop test a real Button and a UnityButton sit on one
 * GameObject, and clicking the Button reaches the controller's open callback. The static on-screen
 * flag from DPBaseGameProxy is set and cleared inside that test because the base tests read it
 * too.
 */
using System.Collections.Generic;
using System.Linq;
using DRATEREX.Base;
using DRATEREX.IAP;
using DRATEREX.IAP.Base;
using DRATEREX.IAP.Overlay;
using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Overlay.UI;
using DRATEREX.IAP.Overlay.UI.Exception;
using DRATEREX.IAP.Overlay.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DRATEREX.IAP
{
    /// <summary>
    /// A view double: ID, Image and GreyedOut hold values, Initialize and Recycle are counted, and
    /// every other member returns null, the default or nothing.
    /// </summary>
    internal class TestItem : IUIItem
    {
        public int Initialized, Recycled;
        public string ID { get; set; }
        public ItemSize ItemSize => default;
        public IUILabel Title => null;
        public IUILabel Description => null;
        public IUILabel BonusText => null;
        public IUIButton BuyButton => null;
        public IUIButton VideoButton => null;
        public IUIImage Image { get; set; }
        public IUISticker Sticker => null;
        public ItemPlacement Placement { set { } }
        public bool GreyedOut { get; set; }
        public void Initialize() => Initialized++;
        public void Show() { }
        public void Hide() { }
        public void Recycle() => Recycled++;
        public void ShowVideoButton() { }
    }

    public class OverlayTests
    {
        private class RecordingListener : IIAPListener
        {
            public readonly List<string> Calls = new List<string>();
            public void DoSetupCompleted() => Calls.Add("setup");
            public void DoToggleStoreUI(bool isOpen) => Calls.Add("store " + isOpen);
            public void DoItemBought(string id) => Calls.Add("bought " + id);
            public void DoItemsRestored(List<string> ids) => Calls.Add("restored " + string.Join(",", ids));
        }

        private class StarterUI : IStarterUI
        {
            public readonly List<string> Calls = new List<string>();
            public IUIButton ShopButton { get; set; }
            public void Initialize() => Calls.Add("initialize");
            public void Show() => Calls.Add("show");
            public void Hide() => Calls.Add("hide");
            public void DisplayExclamationPoint() => Calls.Add("display !");
            public void HideExclamationPoint() => Calls.Add("hide !");
        }

        private class Instantiator : IUIItemInstantiator
        {
            public readonly List<TestItem> Made = new List<TestItem>();
            public IUIItem Instantiate()
            {
                Made.Add(new TestItem());
                return Made.Last();
            }
        }

        [Fact]
        public void NullableListener_ForwardsOnlyToASetListener()
        {
            var nullable = new IAPNullableListener();
            // No listener is set yet, so this call is dropped and never reaches the recorder added
            // next.
            nullable.DoItemBought("lost");
            var listener = new RecordingListener();
            nullable.Listener = listener;
            nullable.DoSetupCompleted();
            nullable.DoToggleStoreUI(true);
            nullable.DoItemBought("hat");
            nullable.DoItemsRestored(new List<string> { "hat", "club" });
            Assert.Equal(new[] { "setup", "store True", "bought hat", "restored hat,club" }, listener.Calls);
        }

        [Fact]
        public void BackendData_ItemIsFirstMatchAndAccessPointIsLastMatch()
        {
            var first = new BackendItemData { ID = "hat" };
            var data = new IAPBackendData { BackendItemDatas = new[] { first, new BackendItemData { ID = "hat" } } };
            // GetItem returns the first of two entries with the same ID, and null for an absent
            // ID.
            Assert.Same(first, data.GetItem("hat"));
            Assert.Null(data.GetItem("club"));

            var last = new AccessPointConfig { ID = "Start" };
            first.AccessPointConfigs = new[] { new AccessPointConfig { ID = "Start" }, last };
            // GetAccessPointConfig returns the last of two matching configs, the opposite of
            // GetItem.
            Assert.Same(last, first.GetAccessPointConfig("Start"));
            Assert.Null(first.GetAccessPointConfig("Shop"));
        }

        [Fact]
        public void Exceptions_TellTheirCause()
        {
            Assert.Equal("IAP Base initialization failed with error NoProductsAvailable",
                new SetupFailedException(InitializeIAPBaseError.NoProductsAvailable).Message);
            Assert.Equal("Converting to or from JSON failed : \nbad", new FailedJSONConversionException("bad").Message);
            Assert.EndsWith("default access point : Start", new DefaultAccessPointConfigMissingException().Message);
            Assert.StartsWith("The backend data was not received", new BackendDataNotReceivedException().Message);
            Assert.StartsWith("Lock settings cannot be changed", new LockedOpenException().Message);
        }

        [Fact]
        public void ShopEntrance_ClickOpensTheShopUnlessTheScreenIsCovered()
        {
            EngineHost.Reset();
            var buttonObject = new GameObject("Shop");
            var button = buttonObject.AddComponent<Button>();
            var ui = new StarterUI { ShopButton = buttonObject.AddComponent<UnityButton>() };
            var opened = 0;
            // The controller calls ui.Initialize as it is built, which is why "initialize" heads
            // the expected calls.
            var controller = new ShopEntranceUIController(ui, () => opened++, new ScreenInfo());
            button.onClick.Invoke();
            Assert.Equal(1, opened);

            // While the module is on screen the click is ignored, so opened stays at 1. The flag
            // is cleared right after because other tests share it.
            DPBaseGameProxy.SetIsModuleOnScreen = true;
            button.onClick.Invoke();
            DPBaseGameProxy.SetIsModuleOnScreen = false;
            Assert.Equal(1, opened);

            controller.DoBackendDataLoaded(new IAPBackendData { ExclamationPointDisplayed = true });
            // Each backend update shows or hides the exclamation point from
            // ExclamationPointDisplayed; a default IAPBackendData hides it.
            controller.DoBackendDataLoaded(new IAPBackendData());
            Assert.Equal(new[] { "initialize", "display !", "hide !" }, ui.Calls);
        }

        [Fact]
        public void ItemPool_ReusesRecycledViewsAndMakesOneOnlyWhenAllAreInUse()
        {
            var given = new[] { new TestItem(), new TestItem() };
            var instantiator = new Instantiator();
            var pool = new UIItemPool(given, instantiator);
            // The given views come out first, in order. The instantiator is called only once both
            // are in use, and the view it makes is initialized once.
            Assert.Same(given[0], pool.PullOut());
            Assert.Same(given[1], pool.PullOut());
            var made = pool.PullOut();
            Assert.Same(instantiator.Made.Single(), made);
            Assert.Equal(1, instantiator.Made[0].Initialized);

            pool.RecycleAll();
            // After RecycleAll the same three views come back in the same order and nothing new is
            // made; given[0] shows two Recycle calls, one of them from RecycleAll.
            Assert.Equal(new[] { given[0], given[1], made }, new[] { pool.PullOut(), pool.PullOut(), pool.PullOut() });
            Assert.Single(instantiator.Made);
            Assert.Equal(2, given[0].Recycled);
        }
    }
}
