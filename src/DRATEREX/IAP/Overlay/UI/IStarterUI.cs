namespace DRATEREX.IAP.Overlay.UI
{
    /// <summary>
    /// The shop entrance: the button that opens the store and its exclamation point.
    /// </summary>
    public interface IStarterUI : IUIElement
    {
        IUIButton ShopButton { get; }

        void DisplayExclamationPoint();
        void HideExclamationPoint();
    }

    public interface IStoreUI
    {
    }

    public interface IScreenInfo
    {
        bool IsScreenCovered();
    }

    public interface IParentLocker
    {
    }
}
