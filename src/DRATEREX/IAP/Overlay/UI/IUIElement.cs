using System;

namespace DRATEREX.IAP.Overlay.UI
{
    public interface IUIElement
    {
        void Initialize();
        void Show();
        void Hide();
    }

    public interface IUILabel : IUIElement
    {
    }

    public interface IUIButton
    {
        /// <summary>
        /// Assigned, not added: the last handler set is the one a click calls.
        /// </summary>
        Action Click { set; }
    }

    public interface IUIImage
    {
        string ImageURL { get; }
        object ImageContent { get; set; }

        void InformLoadStarted();
        void InformLoadEnded();
    }

    public interface IUISticker
    {
    }

    /// <summary>
    /// Its values are the backend's AccessPointConfig.Placement numbers.
    /// </summary>
    public enum ItemPlacement
    {
    }
}
