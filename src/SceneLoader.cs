using System;
using UnityEngine.SceneManagement;
using ZenvoRix;

/// <summary>
/// Loads the game's scenes through ZenvoRix's Loader. OnLoadProcessComplete: the new scene is in,
/// still behind the loader. OnLoaderCompleted: the loader is gone and loading is over.
/// </summary>
public static class SceneLoader
{
    public static event Action OnLoaderCompleted;
    public static event Action OnLoadProcessComplete;

    public static Scenes CurrentSceneType
    {
        get
        {
            Scenes scene;
            return Enum.TryParse(SceneManager.GetActiveScene().name, out scene) ? scene : Scenes.None;
        }
    }

    public static bool IsLoading()
    {
        return Loader.IsLoading();
    }

    public static void LoadScene(Scenes scene)
    {
        Loader.OnLoadSequenceComplete -= OnLoadSequenceComplete;
        Loader.OnLoadSequenceComplete += OnLoadSequenceComplete;
        Loader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;
        Loader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
        Loader.LoadScene(scene.ToString());
    }

    private static void OnLoadSequenceComplete(Loader loader)
    {
        OnLoadProcessComplete?.Invoke();
    }

    private static void OnLoadAnimationOutComplete(Loader loader)
    {
        OnLoaderCompleted?.Invoke();
    }
}
