/*
 * Queues pet level-ups in the saved gameplay data and shows them one at a time, once the current
 * scene allows it and the current activity does not block it. Otherwise it waits for a scene load
 * or an activity change and tries again. Each level passes through a chain of callbacks: level-up
 * popup, progress window and reward window, then evolution, an unlock window or the next queued
 * level. A level stays at the front of the queue until the reward step dequeues it, and
 * OnLevelUpEventToggled reports when the chain starts and ends.
 */
using System;
using System.Collections.Generic;
using Zenject;

public class LevelUpManager : IInitializable
{
	[Inject] private MainUI mainUI;
	[Inject] private ProgressWindow progressWindow;
	[Inject] private SaveDataManager sdManager;
	[Inject] private GeneralManager generalManager;
	[Inject] private ActivityManager activityManager;
	[Inject] private DoumiContainer doumiContainer;

    /// <summary>
    /// Level-ups are shown only in these scenes; elsewhere, processing waits for the next completed
    /// scene load.
    /// </summary>
    private readonly List<Scenes> scenesThatAllowLevelUp = new List<Scenes>
    {
        Scenes.Bath, Scenes.Food, Scenes.Sleep, Scenes.AR, Scenes.Garden
    };

    private readonly List<ActivityBase.ActivityType> activitiesThatBlockLevelUp = new List<ActivityBase.ActivityType>
    {
        ActivityBase.ActivityType.BallThrowing,
        ActivityBase.ActivityType.Trampoline,
        ActivityBase.ActivityType.Sleeping,
        ActivityBase.ActivityType.Celebrating,
        ActivityBase.ActivityType.Eating,
        ActivityBase.ActivityType.Bath,
        ActivityBase.ActivityType.ARBathActivity,
        ActivityBase.ActivityType.ARFeedActivity,
        ActivityBase.ActivityType.ARBallActivity,
        ActivityBase.ActivityType.ARTrampolineActivity,
        ActivityBase.ActivityType.ARSleepingActivity,
    };

    public Action<bool> OnLevelUpEventToggled;

    /// <summary>
    /// The queue lives in the save data, so levels not yet shown stay with the saved game, and
    /// Initialize resumes any that remain.
    /// </summary>
    private Queue<int> pendingLevelUp => sdManager.GetSaveData().GamePlayData.PendingLevelUp;

    public void Initialize()
    {
        // Unsubscribing first keeps a repeated Initialize from registering the handler twice.
        sdManager.GetSaveData().PetData.OnLevelUpdated -= OnPetLevelUp;
        sdManager.GetSaveData().PetData.OnLevelUpdated += OnPetLevelUp;

        generalManager.OnApplicationPrepareSaving -= SaveUnprocessedEvents;
        generalManager.OnApplicationPrepareSaving += SaveUnprocessedEvents;

        if (sdManager.GetSaveData().GamePlayData.PendingLevelUp.Count > 0)
        {
            TryProcessPetLevelEvent();
        }
    }

    private void SaveUnprocessedEvents()
    {
        //this is already saved when level is updated
    }

    private void OnPetLevelUp(int level)
    {
		DoumiAnalyticsManager.RegisterUserLevelUp(level);
        pendingLevelUp.Enqueue(level);
        TryProcessPetLevelEvent();
    }

    private void OnSceneLoadComplete()
    {
        // One-shot handler: it removes itself and retries, and TryProcessPetLevelEvent adds it
        // again if processing is still blocked; OnActivityChanged works the same way.
        SceneLoader.OnLoaderCompleted -= OnSceneLoadComplete;
        TryProcessPetLevelEvent();
    }

    private void OnActivityChanged(ActivityBase act)
    {
        activityManager.OnActivityUpdated -= OnActivityChanged;
        TryProcessPetLevelEvent();
    }

    public void TryProcessPetLevelEvent()
    {
        if (SceneLoader.IsLoading() || !scenesThatAllowLevelUp.Contains(SceneLoader.CurrentSceneType))
        {
            SceneLoader.OnLoaderCompleted -= OnSceneLoadComplete;
            SceneLoader.OnLoaderCompleted += OnSceneLoadComplete;
            return;
        }

        // A null current activity also blocks, so display waits until an allowed activity is
        // active.
        if (activityManager.CurrentActivity == null || activitiesThatBlockLevelUp.Contains(activityManager.CurrentActivity.Type))
        {
            activityManager.OnActivityUpdated -= OnActivityChanged;
            activityManager.OnActivityUpdated += OnActivityChanged;
            return;
        }

        if (pendingLevelUp.Count > 0)
        {
            //if store was opened close it
            if (mainUI.UiStoreModel != null)
            {
                mainUI.UiStoreModel.CloseStorePanel();
            }

            //if random gifts menu was opened close it
            if (mainUI.AdvertisementWindow != null)
            {
                mainUI.AdvertisementWindow.OnRefuseButtonClick();
            }

            //if minigames menu was opened close it
            if (mainUI.UiMinigameHub != null)
            {
                mainUI.UiMinigameHub.Close();
            }

            // Peek, not dequeue: the level stays at the front through the popup and progress
            // steps.
            mainUI.LevelUpPopOut.LevelUp(pendingLevelUp.Peek(), OnLevelUpUIClosed);

            OnLevelUpEventToggled?.Invoke(true);
        }
    }

    private void OnLevelUpUIClosed()
    {
        progressWindow.Show(pendingLevelUp.Peek(), true, OnProgressWindowClosed);

		// Evolution is queued here, while the progress window shows, and started later in
		// OnUnlocksShown.
		if(DoumiNeedsEvolve(pendingLevelUp.Peek()))
		    activityManager.QueueEvolveActivity();
    }

    private void OnProgressWindowClosed()
    {
        GiveReward(pendingLevelUp.Peek());
    }

    private void GiveReward(int level)
    {
        var reward = RewardManager.Instance.GetLevelUpReward(level);
        // The level leaves the queue only after its reward has been fetched, so the callbacks
        // before this can still Peek it.
        pendingLevelUp.Dequeue();

        if (reward != null)
        {
            mainUI.RewardWindow.DisplayReward(reward, () => OnUnlocksShown(level), GiftBoxType.Default);
        }
        else
        {
            OnUnlocksShown(level);
        }
    }

    private void OnUnlocksShown(int level)
    {
        // Only the last branch moves straight on to the next queued level from here.
        if (DoumiNeedsEvolve(level))
        {
            activityManager.StartEvolveActivity();
        }
        else if (IsDoumiUnlockGarden(level))
        {
            mainUI.UnlockWindow.DisplayUnlocks(level, null);
        }
        else
        {
            TryProcessPetLevelEvent();
        }

        // Reported as ended even when an evolution or an unlock window is still to come.
        OnLevelUpEventToggled?.Invoke(false);
    }

    private bool DoumiNeedsEvolve(int level)
    {
        // Evolution happens only at an evolution level whose type differs from the model's current
        // type, so a model already of that type is skipped.
        return PetData.IsEvolution(level)
            && doumiContainer.GetDoumi().VisualManager.DoumiModel.EvolutionType != PetData.GetLevelEvolutionType(level);
    }

    private bool IsDoumiUnlockGarden(int level)
    {
        return level == 3;
    }
}
