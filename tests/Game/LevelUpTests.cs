/*
 * Drives the level-up flow end to end. Each test resets the engine and builds the game's
 * persistent objects under a project context with StartGame. It then raises the pet's level and
 * checks which window is shown as the windows are closed in turn. Levels above the old one are
 * expected to be queued and shown one at a time: pop-out, progress, then a reward or an unlock
 * window. Other tests cover when the queue must wait: outside the allowed scenes until the loader
 * finishes, during a blocking activity, and across a restart through saved prefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;
using ZenvoRix;

namespace Tests.Game
{
    public class LevelUpTests
    {
        /// <summary>
        /// Filled by StartGame; each test calls EngineHost.Reset and StartGame first, so these
        /// always refer to the current run's objects.
        /// </summary>
        private MainUI ui;
        private ProgressWindow progress;
        private Doumi pet;
        private DiContainer container;

        /// <summary>
        /// Read through the current MainUI on every access, so it always names the pop-out of the
        /// latest StartGame.
        /// </summary>
        private LevelUpPopOut PopOut => ui.LevelUpPopOut;
        /// <summary>
        /// Resolved from the container on each access, so after a second StartGame it returns the
        /// new manager.
        /// </summary>
        private ActivityManager Activities => container.Resolve<ActivityManager>();

        // The game's lasting objects as its project context holds them (installer included), a level-up
        // gift box for level 2, then the scene loaded and the first frame run (Initialize).
        private void StartGame(string scene, int petLevel = 0)
        {
            // The scene gets an empty setup so the LoadScene at the end can find it; nothing
            // scene-specific is built.
            EngineHost.RegisterScene(scene, () => { });
            var root = new GameObject("ProjectContext");
            ui = Child<MainUI>(root);
            // These windows start inactive under MainUI, and tests judge a window shown by its
            // activeSelf.
            foreach (var window in new[] { typeof(LevelUpPopOut), typeof(RewardWindow), typeof(UnlockWindow), typeof(UiStoreModel), typeof(AdvertisementWindow), typeof(UiMinigameHub) })
            {
                Hidden(ui.gameObject, window);
            }
            // The progress window sits under the root, not under MainUI, so it is kept in its own
            // field.
            progress = (ProgressWindow)Hidden(root, typeof(ProgressWindow));
            pet = Child<Doumi>(root);
            pet.gameObject.AddComponent<DoumiVisualManager>();
            pet.gameObject.AddComponent<DoumiAnimationManager>();
            pet.gameObject.AddComponent<Animator>();
            Child<DoumiModel>(pet.gameObject);
            var box = new GiftBox();
            // Filled through JsonUtility as a serialized asset would be: 50 coins at fixed level
            // 2, which the first test reads back from the reward window.
            JsonUtility.FromJsonOverwrite("{\"giftType\":0,\"levelUpType\":0,\"fixedLevel\":2,\"hasCoins\":true,\"coinAmount\":50}", box);
            Child<RewardManager>(root).levelUpGiftBoxes = new[] { box };
            root.AddComponent<GameInstaller>();
            container = root.AddComponent<ProjectContext>().Container;
            // A starting level is set only when positive and before the scene loads, so a later
            // rise queues only the levels above it: starting at 6 and rising to 8 queues 7 and 8.
            if (petLevel > 0)
            {
                pet.PetData.Level = petLevel;
            }
            SceneManager.LoadScene(scene);
            // One frame runs after loading so initialization happens before the test changes
            // anything.
            EngineHost.Step();
        }

        /// <summary>
        /// Creates a child object named after T with one T on it, as a prefab hierarchy would hold
        /// it.
        /// </summary>
        private static T Child<T>(GameObject parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Like Child, but the object is deactivated before the component is added so the window
        /// starts closed; it takes a Type so StartGame can loop over a type array.
        /// </summary>
        private static Component Hidden(GameObject parent, Type window)
        {
            var go = new GameObject(window.Name);
            go.transform.SetParent(parent.transform);
            go.SetActive(false);
            return go.AddComponent(window);
        }

        /// <summary>
        /// Fails with the window's type name unless its object is active, then returns the window
        /// so a property such as Level can be read in the same expression.
        /// </summary>
        private static T Shown<T>(T window) where T : UiWindow
        {
            Assert.True(window.gameObject.activeSelf, typeof(T).Name + " is not shown");
            return window;
        }

        private void StartActivity(ActivityBase.ActivityType type)
        {
            Activities.StartActivity(new ActivityBase(type));
        }

        [Fact]
        public void LevelRiseShowsPopOutProgressRewardThenNextLevelAndItsUnlocks()
        {
            EngineHost.Reset();
            StartGame("Bath");

            // Rising from the start straight to 3 queues levels 2 and 3; the closes below walk
            // that queue in order.
            pet.PetData.Level = 3;

            Assert.Equal(2, Shown(PopOut).Level);
            PopOut.Close();
            Assert.Equal(2, Shown(progress).Level);
            progress.Close();
            // Only level 2 has a gift box, so its progress window is followed by the 50-coin
            // reward before level 3's pop-out.
            Assert.Equal(50, Shown(ui.RewardWindow).Reward.coinAmount);
            ui.RewardWindow.Close();
            Assert.Equal(3, Shown(PopOut).Level);
            PopOut.Close();
            // Level 3 has no gift box; after its pop-out and progress close, the unlock window
            // shows instead of a reward.
            progress.Close();
            Assert.Equal(3, Shown(ui.UnlockWindow).Level);
            Assert.False(PopOut.gameObject.activeSelf);
            // With both levels shown, nothing is left pending in save data, and the last two
            // analytics events are one per level in order.
            Assert.Empty(container.Resolve<SaveDataManager>().GetSaveData().GamePlayData.PendingLevelUp);
            Assert.Equal(new[] { "user_level_up:2", "user_level_up:3" }, DoumiAnalyticsManager.RecordedEvents.TakeLast(2));
        }

        [Fact]
        public void LevelWithoutRewardMovesOnToTheNextLevel()
        {
            EngineHost.Reset();
            // Level 7 has no reward, so after its pop-out and progress close, the next pop-out is
            // for level 8.
            StartGame("Garden", 6);

            pet.PetData.Level = 8;
            PopOut.Close();
            progress.Close();

            Assert.Equal(8, Shown(PopOut).Level);
        }

        [Fact]
        public void OpenStoreAdvertisementAndMinigameHubCloseForThePopOut()
        {
            EngineHost.Reset();
            StartGame("Food");
            // The assertions below expect the level rise to close these three windows and clear
            // MainUI's references to them.
            ui.GetComponentInChildren<UiStoreModel>(true).gameObject.SetActive(true);
            ui.GetComponentInChildren<AdvertisementWindow>(true).gameObject.SetActive(true);
            ui.GetComponentInChildren<UiMinigameHub>(true).gameObject.SetActive(true);

            pet.PetData.Level = 2;

            Assert.Null(ui.UiStoreModel);
            Assert.Null(ui.AdvertisementWindow);
            Assert.Null(ui.UiMinigameHub);
            Shown(PopOut);
        }

        [Fact]
        public void OutsideTheAllowedScenesTheLevelWaitsForTheLoader()
        {
            EngineHost.Reset();
            EngineHost.RegisterScene("empty", () => { });
            EngineHost.RegisterScene("Bath", () => { });
            // The loader's clip fires OnAnimatedIn at 0.25 s and OnAnimatedOut at 0.5 s, so
            // loading spans several frames.
            EngineHost.RegisterScene(Loader.loadingSceneName, () =>
            {
                var go = new GameObject("Loader");
                var clip = new AnimationClip { name = "LoaderCover" };
                clip.AddEvent(new AnimationEvent { time = 0.25f, functionName = "OnAnimatedIn" });
                clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "OnAnimatedOut" });
                go.AddComponent<Animation>().clip = clip;
                go.AddComponent<Loader>();
            });
            StartGame("FruitCatcher");

            // The game starts in FruitCatcher, and the level is expected to be held there rather
            // than shown.
            pet.PetData.Level = 2;
            Assert.False(PopOut.gameObject.activeSelf);

            SceneLoader.LoadScene(Scenes.Bath);
            // RunUntil steps up to 120 frames; the scene type is already Bath while the loader
            // still runs, and the pop-out must keep waiting.
            Assert.True(EngineHost.RunUntil(() => SceneLoader.CurrentSceneType == Scenes.Bath, 120));
            Assert.True(SceneLoader.IsLoading());
            Assert.False(PopOut.gameObject.activeSelf);

            // Only once loading ends is the held level 2 shown.
            Assert.True(EngineHost.RunUntil(() => !SceneLoader.IsLoading(), 120));
            Assert.Equal(2, Shown(PopOut).Level);
        }

        [Fact]
        public void DuringABlockingActivityTheLevelWaitsForTheNextActivity()
        {
            EngineHost.Reset();
            StartGame("Sleep");
            // While the pet is in the Sleeping activity, a level rise is held; starting Idle
            // releases it.
            StartActivity(ActivityBase.ActivityType.Sleeping);

            pet.PetData.Level = 2;
            Assert.False(PopOut.gameObject.activeSelf);

            StartActivity(ActivityBase.ActivityType.Idle);
            Assert.Equal(2, Shown(PopOut).Level);
        }

        [Theory]
        [InlineData(EvolutionType.Baby, ActivityBase.ActivityType.Evolving)]
        [InlineData(EvolutionType.Child, ActivityBase.ActivityType.Idle)]
        public void EvolutionLevelQueuesThenStartsTheEvolveActivity(EvolutionType modelType, ActivityBase.ActivityType expected)
        {
            EngineHost.Reset();
            StartGame("AR", 4);
            var model = pet.VisualManager.DoumiModel;
            // A Baby model is expected to start the Evolving activity. A Child model leaves the
            // activity at Idle.
            model.EvolutionType = modelType;

            pet.PetData.Level = 5;
            PopOut.Close();
            // Closing only the pop-out must not start evolving yet; the change comes after the
            // progress window closes.
            Assert.Equal(ActivityBase.ActivityType.Idle, Activities.CurrentActivity.Type);
            progress.Close();

            Assert.Equal(expected, Activities.CurrentActivity.Type);
            // In both cases the model ends as Child, and the Animator is in its Evolve state only
            // when the Evolving activity started.
            Assert.Equal(EvolutionType.Child, model.EvolutionType);
            Assert.Equal(expected == ActivityBase.ActivityType.Evolving, pet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Evolve"));
        }

        [Fact]
        public void QueuedLevelsSurviveARestartAndResumeOnInitialize()
        {
            // A unique temp file keeps these prefs apart from other runs; finally clears the path
            // and deletes the file even if an assertion fails.
            var prefs = Path.Combine(Path.GetTempPath(), "levelup-" + Guid.NewGuid() + ".json");
            try
            {
                EngineHost.PlayerPrefsPath = prefs;
                EngineHost.Reset();
                StartGame("Bath");
                pet.PetData.Level = 2;
                // Pausing the application is expected to save the level and its pending pop-out.
                // The second StartGame then restores both from the same prefs file.
                container.Resolve<GeneralManager>().SendMessage("OnApplicationPause", true);

                EngineHost.Reset();
                StartGame("Bath");
                Assert.Equal(2, pet.PetData.Level);
                Assert.Equal(2, Shown(PopOut).Level);
            }
            finally
            {
                EngineHost.PlayerPrefsPath = null;
                File.Delete(prefs);
            }
        }
    }
}
