using UnityEngine;
#if UNITY_5_3_OR_NEWER

using UnityEngine.SceneManagement;

#endif

namespace ZenvoRix
{
    public class ExampleLoader : MonoBehaviour
    {
        public void Start()
        {
            Loader.OnLoadAdditionalScenes += OnLoadAdditionalScenes;
        }

        private void OnDestroy()
        {
            // Loading allexamples again never removes the handler, so it is released here; for any
            // other scene it stays to add the back button to that scene.
            if (Loader.GetLoadingScene() == "allexamples")
            {
                Loader.OnLoadAdditionalScenes -= OnLoadAdditionalScenes;
            }
        }

        private void OnLoadAdditionalScenes(Loader loader)
        {
            if (Loader.GetLoadingScene() != "allexamples")
            {
                Loader.OnLoadAdditionalScenes -= OnLoadAdditionalScenes;
                UnityLoader.LoadLevelAdditive("backbutton");
            }
        }

        public static void LoadScene(string name)
        {
            Loader.LoadScene(name);
        }
    }
}
