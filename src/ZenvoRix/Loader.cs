/*
 * Drives a scene change through an intermediate loading scene that animates in and out. A static
 * LoadScene call records the target and adds the loading scene. The Loader instance then persists
 * across loads and steps a state machine in Update: animate in, swap to the "empty" scene, load
 * the target, let OnLoadAdditionalScenes handlers add scenes, then animate out and destroy itself.
 * The static loading flag, nextScene and loadingOperation are shared between the static entry
 * point and the instance, and the public static event fields let other code hook each stage.
 */
using System;
using ZenvoRix.Promises;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenvoRix
{
    public class Loader : MonoBehaviour
    {
        public delegate void EventHandler(Loader loader);

        public delegate bool ExternalLoadCompleteCheck();

        private enum State
        {
            AnimatingIn,
            LoadingEmpty,
            LoadingScene,
            LoadingAtlases,
            LoadingAdditional,
            AnimatingOut,
        }


        /// <summary>
        /// When false, no async operation is started, so each waiting state in Update sees a null
        /// or finished operation and advances on the next frame.
        /// </summary>
        public static bool useASync = true;
        public static string loadingSceneName = "loader";

        private State state;
        private static string nextScene;
        /// <summary>
        /// Stays true from LoadScene until OnAnimatedOut, so LoadScene calls made during a running
        /// sequence are dropped.
        /// </summary>
        private static bool loading;
        public static EventHandler OnStartLoadSequence;
        public static EventHandler OnLoadAnimationInComplete;
        public static EventHandler OnLoadAdditionalScenes;
        public static EventHandler OnLoadSequenceComplete;
        public static EventHandler OnLoadAnimationOutComplete;
        /// <summary>
        /// Holds whichever async load was last started, first the loading scene and then the
        /// target; the Update states treat null or isDone as finished.
        /// </summary>
        private static AsyncOperation loadingOperation;
        public static ExternalLoadCompleteCheck externalLoadCompleteCheck = null;

        public static void LoadScene(string sceneName)
        {
            // A request made while a sequence is running is ignored without error, so the earlier
            // target wins.
            if (loading)
            {
                return;
            }

            nextScene = sceneName;
            loading = true;

            if (useASync)
            {
                // Does not start another additive load of the loading scene while a previous one
                // is still in progress.
                if (loadingOperation == null || loadingOperation.isDone)
                {
                    loadingOperation = UnityLoader.LoadLevelAdditiveAsync(loadingSceneName);
                }
            }
            else
            {
                UnityLoader.LoadLevelAdditive(loadingSceneName);
            }
        }

        private void Start()
        {
            Debug.Log("Start loader");
            if (OnStartLoadSequence != null)
            {
                OnStartLoadSequence(this);
            }
            // Keeps the loader alive through the Single-mode loads of "empty" and the target
            // scene, which unload everything else.
            DontDestroyOnLoad(gameObject);
            state = State.AnimatingIn;
            GetComponent<Animation>().Play();
            // Sample applies the current animation frame at once, so the starting pose is visible
            // before the first update.
            GetComponent<Animation>().Sample();
        }

        private void OnAnimatedIn()
        {
            // Speed 0 freezes the animation at its current pose during loading; the
            // LoadingAdditional state sets it back to 1 to resume.
            AnimationHelper.SetPlaySpeed(GetComponent<Animation>(), 0.0f);
            state = State.LoadingEmpty;

            if (OnLoadAnimationInComplete != null)
            {
                OnLoadAnimationInComplete(this);
            }

            // A synchronous Single-mode load, so the previous scene is gone before the target is
            // loaded.
            UnityLoader.LoadLevel("empty");
        }

        private void OnAnimatedOut()
        {
            loading = false;

            if (OnLoadAnimationOutComplete != null)
            {
                OnLoadAnimationOutComplete(this);
            }

            Destroy(gameObject);
        }

        private void Update()
        {
            switch (state)
            {

                case State.LoadingEmpty:
                    // Checks the operation that added the loading scene, or null in synchronous
                    // mode; the "empty" load is not tracked.
                    if (loadingOperation == null || loadingOperation.isDone)
                    {
                        state = State.LoadingScene;

                        if (useASync)
                        {
                            loadingOperation = UnityLoader.LoadLevelAsync(nextScene);
                        }
                        else
                        {
                            UnityLoader.LoadLevel(nextScene);
                        }
                    }
                    break;
                case State.LoadingScene:
                    if (loadingOperation == null || loadingOperation.isDone)
                    {
                        // Handlers run once the target is loaded and may add scenes on top of it.
                        state = State.LoadingAdditional;

                        if (OnLoadAdditionalScenes != null)
                        {
                            OnLoadAdditionalScenes(this);
                        }
                    }
                    break;
                case State.LoadingAdditional:
                    // Once this is null or done, the animation resumes and completion is reported;
                    // OnAnimatedOut later clears the flag and ends the sequence.
                    if (loadingOperation == null || loadingOperation.isDone)
                    {
                        state = State.AnimatingOut;
                        AnimationHelper.SetPlaySpeed(GetComponent<Animation>(), 1.0f);

                        if (OnLoadSequenceComplete != null)
                        {
                            OnLoadSequenceComplete(this);
                        }
                    }
                    break;
            }

        }

        public static bool IsLoading()
        {
            return loading;
        }

        public static string GetLoadingScene()
        {
            // Still returns the last requested scene after a sequence ends, since nextScene is
            // never cleared.
            return nextScene;
        }

    }
}
