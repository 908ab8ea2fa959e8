/*
 * Thin wrappers over SceneManager: the Additive variants add a scene beside those loaded, while
 * the Level variants use Single mode, replacing all loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenvoRix
{
    public class UnityLoader
    {
        public static void LoadLevelAdditive(string scene)
        {
            SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string scene)
        {
            return SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        }


        public static void LoadLevel(string scene)
        {
            SceneManager.LoadScene(scene, LoadSceneMode.Single);
        }

        /// <summary>
        /// Returns the AsyncOperation so callers such as Loader can poll isDone.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string scene)
        {
            return SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
        }

    }
}
