/*
 * Drives ImageLoaderFlow through a fake sprite loader whose promises each test settles by hand,
 * and through images that count load-start and load-end notices. The constructor marks "a" as
 * cached, so "a" goes to disk and the other images go to the web. The scheduler shared by the flow
 * and ItemImageLoader runs on EngineHost's simulated clock, which sets when queued and retried
 * downloads start. A finished web download marks its url cached and is followed by a disk load,
 * which is what finally sets the image content.
 */
using System;
using System.Collections.Generic;
using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Overlay.UI;
using DRATEREX.IAP.Overlay.Unity;
using DRATEREX.IAP.Promises;
using UnityEngine;
using Xunit;

namespace Tests.DRATEREX.IAP
{
    public class ImageLoadingTests
    {
        private class SpriteLoader : ISpriteLoader
        {
            /// <summary>
            /// Urls the fake treats as on disk; FinishWeb adds to it before resolving, so the
            /// follow-up load finds the image cached.
            /// </summary>
            public readonly HashSet<string> Cached = new HashSet<string>();
            public readonly List<string> Requests = new List<string>();
            /// <summary>
            /// Each request's promise is kept by url so the test can resolve or reject it later; a
            /// repeat request replaces the earlier promise.
            /// </summary>
            private readonly Dictionary<string, Promise<ImageData>> _disk = new Dictionary<string, Promise<ImageData>>();
            private readonly Dictionary<string, Promise<object>> _web = new Dictionary<string, Promise<object>>();

            public bool IsCached(string imageURL) => Cached.Contains(imageURL);

            public IPromise<ImageData> LoadSpriteFromDisk(string imageURL)
            {
                Requests.Add("disk " + imageURL);
                return _disk[imageURL] = new Promise<ImageData>();
            }

            public IPromise LoadSpriteFromWeb(string imageURL)
            {
                Requests.Add("web " + imageURL);
                return _web[imageURL] = new Promise<object>();
            }

            public void Unload(object imageContent) { }

            public void FinishDisk(string url) => _disk[url].Resolve(new ImageData("sprite " + url, url));
            public void FailDisk(string url) => _disk[url].Reject(new System.IO.IOException("unreadable"));
            public void FailWeb(string url) => _web[url].Reject(new Exception("offline"));

            public void FinishWeb(string url)
            {
                Cached.Add(url);
                _web[url].Resolve(null);
            }
        }

        private class Image : IUIImage
        {
            public int Started, Ended;
            public Image(string url) => ImageURL = url;
            public string ImageURL { get; }
            public object ImageContent { get; set; }
            public void InformLoadStarted() => Started++;
            public void InformLoadEnded() => Ended++;
        }

        private readonly SpriteLoader _sprites = new SpriteLoader();
        private readonly Image _a = new Image("a"), _b = new Image("b"), _c = new Image("c");
        private readonly ImageLoaderFlow _flow;

        public ImageLoadingTests()
        {
            EngineHost.Reset();
            _sprites.Cached.Add("a");
            var scheduler = new Scheduler();
            // One scheduler is shared by the loader and the flow, so both run on the clock
            // EngineHost advances.
            _flow = new ImageLoaderFlow(new ItemImageLoader(_sprites, scheduler), scheduler);
        }

        private IEnumerable<IUIItem> Items(params Image[] images)
        {
            // TestItem comes from OverlayTests.cs; only its Image is used here.
            foreach (var image in images) yield return new TestItem { Image = image };
        }

        [Fact]
        public void Flow_ShowsCachedImagesAtOnceAndDownloadsTheOthersOneByOneLastFirst()
        {
            _flow.LoadFromDiskAndWebImagesFor(Items(_a, _b, _c));
            // Cached "a" goes straight to disk. Of the uncached images, the last one, "c", is
            // downloaded first, and "b" waits.
            Assert.Equal(new[] { "disk a", "web c" }, _sprites.Requests);
            _sprites.FinishDisk("a");
            Assert.Equal("sprite a", _a.ImageContent);

            EngineHost.RunSeconds(0.4f);
            Assert.Equal(2, _sprites.Requests.Count);
            // "b" is not requested at 0.4 s but is by 0.6 s, so the next download starts between
            // those times.
            EngineHost.RunSeconds(0.2f);
            Assert.Equal("web b", _sprites.Requests[2]);

            _sprites.FinishWeb("c");
            // Finishing c's web load issues a disk load for c, and only that disk result sets the
            // content and the single end notice.
            _sprites.FinishDisk("c");
            Assert.Equal("sprite c", _c.ImageContent);
            Assert.Equal(1, _c.Ended);
        }

        [Fact]
        public void FailedLoads_AreRetriedThroughTheWebAfterTwoSeconds()
        {
            _flow.LoadFromDiskAndWebImagesFor(Items(_a, _b));
            _sprites.FailWeb("b");
            _sprites.FailDisk("a");
            EngineHost.RunSeconds(1.9f);
            Assert.Equal(new[] { "disk a", "web b" }, _sprites.Requests);
            EngineHost.RunSeconds(0.2f);
            // Both failures are retried through the web between 1.9 s and 2.1 s, b before a, even
            // though a failed on disk.
            Assert.Equal(new[] { "disk a", "web b", "web b", "web a" }, _sprites.Requests);

            _sprites.FinishWeb("a");
            Assert.Equal("disk a", _sprites.Requests[4]);
            _sprites.FinishDisk("a");
            Assert.Equal("sprite a", _a.ImageContent);
        }

        [Fact]
        public void Unload_TellsEveryWaitingClientOnceAndDropsLateResults()
        {
            // Unloading at once ends the two pending loads (a from disk, c from the web) once
            // each; b never started because it was still queued.
            _flow.LoadFromDiskAndWebImagesFor(Items(_a, _b, _c));
            _flow.UnloadImages();
            Assert.Equal(new[] { 1, 0, 1 }, new[] { _a.Ended, _b.Started, _c.Ended });

            EngineHost.RunSeconds(1f);
            _sprites.FinishDisk("a");
            _sprites.FinishWeb("c");
            Assert.Equal(new[] { "disk a", "web c" }, _sprites.Requests);
            Assert.Null(_a.ImageContent);
            // Late results after unload change no content, add no end notices, and no queued
            // download starts.
            Assert.Equal(new[] { 1, 1 }, new[] { _a.Ended, _c.Ended });
        }

        [Fact]
        public void BackgroundLoad_DownloadsOnlyUncachedImagesAndShowsNothing()
        {
            // A background load skips cached "a", downloads only "b" and never reads from disk, so
            // no content is set.
            _flow.LoadInBackgroundWebImagesFor(Items(_a, _b));
            _sprites.FinishWeb("b");
            _flow.UnloadImages();
            Assert.Equal(new[] { "web b" }, _sprites.Requests);
            Assert.Null(_b.ImageContent);
            Assert.Equal(new[] { 1, 1 }, new[] { _b.Started, _b.Ended });
        }
    }
}
