using System;
using UnityEngine;
using Zenject;

/// <summary>
/// Saves the game when the app is paused or quits, after letting others put their state in the
/// save data.
/// </summary>
public class GeneralManager : MonoBehaviour
{
    [Inject] private SaveDataManager sdManager;

    public event Action OnApplicationPrepareSaving;

    public void SaveGame()
    {
        OnApplicationPrepareSaving?.Invoke();
        sdManager.Save();
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveGame();
        }
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }
}
