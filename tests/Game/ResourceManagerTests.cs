/*
 * Checks ResourceManager's static cache of GameObjects: a found path is served from the cache
 * until ClearLoadedAssets, and a missing one warns and is looked up again on the next call.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class ResourceManagerTests
    {
        [Fact]
        public void AHitIsCachedUntilClearLoadedAssets()
        {
            EngineHost.Reset();
            // The cache is static, so each test clears it before registering resources.
            ResourceManager.ClearLoadedAssets();
            var first = new GameObject("Pet");
            var second = new GameObject("Pet");
            EngineHost.RegisterResource("Prefabs/Pet", first);

            Assert.Same(first, ResourceManager.GetGameObject("Prefabs/Pet"));
            // Re-registering the path has no effect while the first hit is cached.
            EngineHost.RegisterResource("Prefabs/Pet", second);
            Assert.Same(first, ResourceManager.GetGameObject("Prefabs/Pet"));
            ResourceManager.ClearLoadedAssets();
            Assert.Same(second, ResourceManager.GetGameObject("Prefabs/Pet"));
        }

        [Fact]
        public void AMissWarnsAndIsRetriedNextTime()
        {
            EngineHost.Reset();
            ResourceManager.ClearLoadedAssets();
            // The warning is read from Console.Error, which finally restores even if the lookup
            // throws.
            var log = new StringWriter();
            var console = Console.Error;
            Console.SetError(log);
            try
            {
                Assert.Null(ResourceManager.GetGameObject("Prefabs/Hat"));
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.Contains("Prefabs/Hat could not be found", log.ToString());

            var hat = new GameObject("Hat");
            EngineHost.RegisterResource("Prefabs/Hat", hat);
            // A miss was not cached, so the hat registered after it is found.
            Assert.Same(hat, ResourceManager.GetGameObject("Prefabs/Hat"));
        }
    }
}
