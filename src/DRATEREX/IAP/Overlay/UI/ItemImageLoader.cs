/*
 * Loads item images, caches them, and tracks the UI images waiting for them. A web load goes
 * through the sprite loader. When it finishes, the image either moves on to a disk load or the
 * client is simply told the load ended. Disk loads put the result in an in-memory list, which
 * later requests for the same URL reuse. Sets of URLs keep a second request for the same URL from
 * starting while one is in flight. UnloadEveryImages frees loaded content and marks any disk load
 * still in flight as cancelled, so its result is unloaded when it arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRATEREX.IAP.Overlay.Data;

namespace DRATEREX.IAP.Overlay.UI
{
    public class ItemImageLoader
    {
        /// <summary>
        /// Delay before a failed load is tried again.
        /// </summary>
        private const float TimeBeforeReload = 2F; // sec

        private enum Source
        {
            Disk,
            Web
        }

        private readonly ISpriteLoader _spriteLoader;
        private readonly IScheduler _scheduler;

        /// <summary>
        /// Images loaded from disk and kept for reuse; GetLoadedImage scans this list and returns
        /// the first entry with a matching URL.
        /// </summary>
        private readonly List<ImageData> _loadedImages = new List<ImageData>();
        /// <summary>
        /// Clients waiting on a load: InformLoadStarted is called when a client is added and
        /// InformLoadEnded when it is removed.
        /// </summary>
        private readonly HashSet<IUIImage> _clients = new HashSet<IUIImage>();
        private readonly HashSet<string> _loadingFromDiskImages = new HashSet<string>();
        /// <summary>
        /// URLs whose disk load was in flight during an unload; their results are unloaded rather
        /// than kept.
        /// </summary>
        private readonly HashSet<string> _loadingFromDiskCancelled = new HashSet<string>();
        private readonly HashSet<string> _loadingFromWebImages = new HashSet<string>();

        /// <summary>
        /// One flag shared by every web load in flight, so the most recent LoadFromWebFor call
        /// decides for all of them.
        /// </summary>
        private bool _displayImagesRequested;

        public ItemImageLoader(ISpriteLoader spriteLoader, IScheduler scheduler)
        {
            _spriteLoader = spriteLoader;
            _scheduler = scheduler;
        }
        
        public bool IsCached(string imageURL)
        {
            return _spriteLoader.IsCached(imageURL);
        }

        public void LoadFromDiskFor(IUIImage client)
        {
            var loadedImage = GetLoadedImage(client.ImageURL);

            if (loadedImage != null)
            {
                // A hit is assigned directly, with no start or end notice to the client.
                client.ImageContent = loadedImage.ImageContent;
            }
            else
            {
                // A second client with the same URL only waits here, because LoadImageFor sees the
                // URL already loading and starts no new request.
                _clients.Add(client);
                client.InformLoadStarted();
                LoadImageFor(client, Source.Disk);
            }
        }

        public void LoadFromWebFor(IUIImage client, bool displayImageRequested)
        {
            _displayImagesRequested = displayImageRequested;
            _clients.Add(client);
            client.InformLoadStarted();
            LoadImageFor(client, Source.Web);
        }

        public void UnloadEveryImages()
        {
            // Clearing the flag first means any web load that finishes later just ends its client
            // instead of starting a disk load.
            _displayImagesRequested = false;
            RemoveLoadedImages();
            CancelImagesLoadingFromDisk();
            InformAndRemoveClients();
        }

        private void LoadImageFor(IUIImage client, Source source)
        {
            switch (source)
            {
                case Source.Disk:
                    // Clearing the mark lets a disk load for this URL that is still in flight keep
                    // its result when it lands.
                    _loadingFromDiskCancelled.Remove(client.ImageURL);
                    if (_loadingFromDiskImages.Add(client.ImageURL))
                    {
                        _spriteLoader.LoadSpriteFromDisk(client.ImageURL)
                            .Then(HandleOnImageLoadedFromDisk)
                            .Catch(x =>
                            {
                                IAP.Logger.Log("Loading sprite from disk failed with following error : " + x.Message + "\n" + x.StackTrace);
                                _loadingFromDiskImages.Remove(client.ImageURL);
                                // After a disk failure the URL is freed and, 2 s later, the image
                                // is requested again as a web load.
                                _scheduler.WaitSeconds(TimeBeforeReload, () => RetryLoadImageFor(client, Source.Web));
                            });
                    }

                    break;
                case Source.Web:
                    if (_loadingFromWebImages.Add(client.ImageURL))
                    {
                        _spriteLoader.LoadSpriteFromWeb(client.ImageURL)
                            .Then(() => HandleOnImageLoadedFromWeb(client))
                            .Catch(x =>
                            {
                                IAP.Logger.Log("Loading sprite from web failed with following error : " + x.Message + "\n" + x.StackTrace);
                                // The URL stays in the web set until the retry removes it, so
                                // requests for it during the 2 s wait start nothing new.
                                _scheduler.WaitSeconds(TimeBeforeReload, () => RetryLoadImageFor(client, source));
                            });
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException("source", source, null);
            }
        }

        private void HandleOnImageLoadedFromWeb(IUIImage client)
        {
            _loadingFromWebImages.Remove(client.ImageURL);

            if (_displayImagesRequested)
            {
                LoadFromDiskFor(client);
            }
            else
            {
                // Remove is false if an unload already ended this client, so the client never gets
                // the end notice twice.
                if (_clients.Remove(client)) client.InformLoadEnded();
            }
        }

        private void RemoveLoadedImages()
        {
            foreach (var loadedImage in _loadedImages)
            {
                UnloadImage(loadedImage.ImageContent);
            }
            
            _loadedImages.Clear();
        }

        private void CancelImagesLoadingFromDisk()
        {
            foreach (var loadingImage in _loadingFromDiskImages)
            {
                // URLs are only marked here; HandleOnImageLoadedFromDisk removes them from the
                // loading set when each result arrives.
                _loadingFromDiskCancelled.Add(loadingImage);
            }
        }

        private void InformAndRemoveClients()
        {
            foreach (IUIImage client in _clients)
            {
                client.InformLoadEnded();
            }
            
            _clients.Clear();
        }

        private void RetryLoadImageFor(IUIImage client, Source source)
        {
            IAP.Logger.Log("Loading image failed, try reloading it for" + client.ImageURL);

            switch (source)
            {
                case Source.Disk:
                    _loadingFromDiskImages.Remove(client.ImageURL);
                    break;
                case Source.Web:
                    _loadingFromWebImages.Remove(client.ImageURL);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("source", source, null);
            }
            
            // The load goes back through LoadImageFor, so the same URL checks apply to the retry.
            LoadImageFor(client, source);
        }

        private void HandleOnImageLoadedFromDisk(ImageData imageData)
        {
            // Frees the URL so a later request for it can start a new disk load.
            _loadingFromDiskImages.Remove(imageData.ImageURL);
            
            // Cancelled results are unloaded instead of kept, yet their waiting clients are still
            // told the load ended below.
            if (!_loadingFromDiskCancelled.Contains(imageData.ImageURL))
            {
                _loadedImages.Add(imageData);
            }
            else
            {
                UnloadImage(imageData.ImageContent);
            }

            // Clients are removed after the loop, because changing a HashSet while iterating over
            // it makes the enumerator throw.
            var clientsToremove = new List<IUIImage>();
            
            foreach (var client in _clients)
            {
                if (client.ImageURL != imageData.ImageURL) continue;
                
                if (!_loadingFromDiskCancelled.Contains(imageData.ImageURL))
                {
                    // The client's previous content is unloaded before it is replaced.
                    UnloadImage(client.ImageContent);
                    client.ImageContent = imageData.ImageContent;
                }
                // Every client waiting on this URL is served by this one result.
                client.InformLoadEnded();
                clientsToremove.Add(client);
            }

            foreach (var client in clientsToremove)
            {
                _clients.Remove(client);
            }
        }

        private void UnloadImage(object imageContent)
        {
            _spriteLoader.Unload(imageContent);
        }

        private ImageData GetLoadedImage(string imageURL)
        {
            return _loadedImages.FirstOrDefault(image => image.ImageURL == imageURL);
        }
    }
}
