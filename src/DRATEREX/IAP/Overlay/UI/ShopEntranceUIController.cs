/*
 * Controls the shop entrance UI. The constructor initializes it and routes shop-button clicks
 * here, and clicks open the shop only when the screen is uncovered. Loaded backend data shows or
 * hides the exclamation indicator.
 */
using DRATEREX.IAP.Overlay.Data;

namespace DRATEREX.IAP.Overlay.UI
{
    public class ShopEntranceUIController
    {
        private readonly IStarterUI _ui;
        private readonly IScreenInfo _screenInfo;

        private readonly System.Action _openShopAction;

        private IAPBackendData _data;

        public ShopEntranceUIController(IStarterUI ui, System.Action onOpenShop, IScreenInfo screenInfo)
        {
            _ui = ui;
            // Initialize runs before ShopButton is touched, so the click handler is attached only
            // after the UI has set itself up.
            _ui.Initialize();
            // Click is assigned rather than added, so it replaces any handler already on the
            // button.
            _ui.ShopButton.Click = ButtonClicked;
            _screenInfo = screenInfo;
            _openShopAction = onOpenShop;
        }

        public void ShowUI()
        {
            _ui.Show();
        }

        public void HideUI()
        {
            _ui.Hide();
        }

        public void ButtonClicked()
        {
            // A click while the screen is covered is dropped, not deferred.
            if (!_screenInfo.IsScreenCovered())
            {
                _openShopAction();
            }
        }

        public void DoBackendDataLoaded(IAPBackendData data)
        {
            // Each load sets the indicator from the flag, so a later load with the flag false
            // hides an indicator shown earlier.
            if (data.ExclamationPointDisplayed)
            {
                
                _ui.DisplayExclamationPoint();
            }
            else
            {
                _ui.HideExclamationPoint();
            }
        }
    }
}
