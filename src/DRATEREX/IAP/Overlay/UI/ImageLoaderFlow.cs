/*
 * Loads item images for a list of UI items, one web request at a time. Items whose image is
 * already cached are loaded from disk right away. The others go on a stack, and the stack is
 * drained every half second through the scheduler. A non-empty stack means a wait task is pending.
 * Each public method therefore stops that task before it replaces or clears the stack, so two
 * chains of web loads never run at once.
 */
using System.Collections.Generic;

namespace DRATEREX.IAP.Overlay.UI
{
    public class ImageLoaderFlow : IImageLoaderFlow
    {
        /// <summary>
        /// Seconds between two web loads; with items A, B and C all uncached, C starts at once, B
        /// after 0.5 s and A after 1.0 s.
        /// </summary>
        private const float LoadingInterval = 0.5f;

        private readonly ItemImageLoader _imageLoader;
        /// <summary>
        /// A stack, so items start loading in reverse order of the list they came from.
        /// </summary>
        private readonly Stack<IUIItem> _uiItemsWaitingToBeLoaded = new Stack<IUIItem>();
        private readonly IScheduler _scheduler;

        /// <summary>
        /// ID of the pending scheduler wait; it is only meaningful while the stack is non-empty.
        /// </summary>
        private int _waitTaskID;

        public ImageLoaderFlow(ItemImageLoader imageLoader, IScheduler scheduler)
        {
            _imageLoader = imageLoader;
            _scheduler = scheduler;
        }

        public void LoadFromDiskAndWebImagesFor(IEnumerable<IUIItem> items)
        {
            if (IsLoading())
            {
                _scheduler.Stop(_waitTaskID);
            }
            
            _uiItemsWaitingToBeLoaded.Clear();

            foreach (var itemToLoad in items)
            {
                if (_imageLoader.IsCached(itemToLoad.Image.ImageURL))
                {
                    _imageLoader.LoadFromDiskFor(itemToLoad.Image);
                }
                else
                {
                    _uiItemsWaitingToBeLoaded.Push(itemToLoad);
                }
            }

            // True asks the image loader to move each downloaded image on to a disk load, so that
            // it is displayed.
            LoadMissingImageFromWebOneByOne(true);
        }

        public void UnloadImages()
        {
            if (IsLoading())
            {
                _scheduler.Stop(_waitTaskID);
            }
            
            _imageLoader.UnloadEveryImages();
            _uiItemsWaitingToBeLoaded.Clear();
        }

        public void LoadInBackgroundWebImagesFor(IEnumerable<IUIItem> items)
        {
            if (IsLoading())
            {
                _scheduler.Stop(_waitTaskID);
            }

            _uiItemsWaitingToBeLoaded.Clear();
            
            foreach (var itemToLoad in items)
            {
                // Cached images are skipped rather than loaded, since this path only fetches
                // images ahead of time without displaying them.
                if (_imageLoader.IsCached(itemToLoad.Image.ImageURL)) continue;

                _uiItemsWaitingToBeLoaded.Push(itemToLoad);
            }

            LoadMissingImageFromWebOneByOne(false);
        }

        private void LoadMissingImageFromWebOneByOne(bool thenDisplay)
        {
            // Starts one web load now, then schedules itself again only if more items remain, so
            // the chain ends on its own once the stack is empty.
            if (_uiItemsWaitingToBeLoaded.Count > 0)
            {
                var uiItem = _uiItemsWaitingToBeLoaded.Pop();
                _imageLoader.LoadFromWebFor(uiItem.Image, thenDisplay);
            }

            if (_uiItemsWaitingToBeLoaded.Count > 0)
            {
                _waitTaskID = _scheduler.WaitSeconds(LoadingInterval, () => LoadMissingImageFromWebOneByOne(thenDisplay));
            }
        }

        private bool IsLoading()
        {
            return _uiItemsWaitingToBeLoaded.Count > 0;
        }
    }
}
