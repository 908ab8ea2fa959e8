using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Promises;

namespace DRATEREX.IAP.Overlay.UI
{
    public interface ISpriteLoader
    {
        bool IsCached(string imageURL);
        /// <summary>
        /// The ImageData carries the URL it was asked for.
        /// </summary>
        IPromise<ImageData> LoadSpriteFromDisk(string imageURL);
        /// <summary>
        /// Downloads the image into the disk cache.
        /// </summary>
        IPromise LoadSpriteFromWeb(string imageURL);
        void Unload(object imageContent);
    }

    public interface IImageLoaderFlow
    {
    }

    public interface IUIItemInstantiator
    {
        IUIItem Instantiate();
    }
}
