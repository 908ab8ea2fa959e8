using UnityEngine;

/// <summary>
/// The main UI and its windows (children). The store, advertisement window and minigame hub are
/// null while closed.
/// </summary>
public class MainUI : MonoBehaviour
{
    public UiStoreModel UiStoreModel => GetComponentInChildren<UiStoreModel>();
    public AdvertisementWindow AdvertisementWindow => GetComponentInChildren<AdvertisementWindow>();
    public UiMinigameHub UiMinigameHub => GetComponentInChildren<UiMinigameHub>();
    public LevelUpPopOut LevelUpPopOut => GetComponentInChildren<LevelUpPopOut>(true);
    public RewardWindow RewardWindow => GetComponentInChildren<RewardWindow>(true);
    public UnlockWindow UnlockWindow => GetComponentInChildren<UnlockWindow>(true);

    public void ToggleMainUI(bool show)
    {
        gameObject.SetActive(show);
    }
}
