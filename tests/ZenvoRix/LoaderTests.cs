/*
 * Runs one scene load end to end through ExampleLoader and Loader, with a "loader" scene that
 * builds the Loader and its cover animation when loaded. Each Loader callback and each registered
 * scene appends a word to one shared log, so the joined log records the order of the sequence. A
 * second request is fired mid-load, then a later load counts back-button loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZenvoRix;

namespace Tests.ZenvoRix
{
    public class LoaderTests
    {
        [Theory]
        [InlineData("target", "start in empty target additional backbutton complete out")]
        [InlineData("allexamples", "start in empty allexamples additional complete out")]
        public void LoadSceneRunsTheSequenceDropsASecondRequestAndExampleLoaderAddsTheBackButton(string scene, string expected)
        {
            EngineHost.Reset();
            var log = new List<string>();
            Loader.OnStartLoadSequence = l => log.Add("start");
            Loader.OnLoadAnimationInComplete = l => log.Add("in");
            Loader.OnLoadAdditionalScenes = l => log.Add("additional");
            Loader.OnLoadSequenceComplete = l => log.Add("complete");
            Loader.OnLoadAnimationOutComplete = l => log.Add("out");
            EngineHost.RegisterScene("loader", () =>
            {
                var clip = new AnimationClip { name = "cover" };
                // The clip sends OnAnimatedIn halfway and OnAnimatedOut at its end to components
                // on its own object, where the Loader is added.
                clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "OnAnimatedIn" });
                clip.AddEvent(new AnimationEvent { time = 1f, functionName = "OnAnimatedOut" });
                var go = new GameObject("loader");
                go.AddComponent<Animation>().clip = clip;
                go.AddComponent<Loader>();
            });
            foreach (var name in new[] { "empty", "target", "allexamples", "backbutton", "other" })
                EngineHost.RegisterScene(name, () =>
                {
                    log.Add(name);
                    if (name == "allexamples") new GameObject("examples").AddComponent<ExampleLoader>();
                });
            // The starting scene gets an ExampleLoader, so the first load leaves a scene that has
            // one.
            new GameObject("examples").AddComponent<ExampleLoader>();

            ExampleLoader.LoadScene(scene);
            EngineHost.Step();
            // Issued while the first load runs; "other" never appears in the expected log, so the
            // request is dropped.
            Loader.LoadScene("other");
            Assert.True(Loader.IsLoading());
            EngineHost.RunSeconds(3);

            Assert.Equal(expected, string.Join(" ", log));
            Assert.False(Loader.IsLoading());
            Assert.Null(Object.FindObjectOfType<Loader>());

            // Only an ExampleLoader of the scene being left adds the back button to the next one.
            Loader.LoadScene("target");
            EngineHost.RunSeconds(3);
            // For "target" the one back button came from the first load; for "allexamples" the
            // first load had none and the ExampleLoader built in that scene adds it here.
            Assert.Single(log.FindAll(entry => entry == "backbutton"));
        }
    }
}
