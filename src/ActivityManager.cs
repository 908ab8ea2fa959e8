using System;
using Zenject;

/// <summary>
/// Holds the pet's current activity, Idle until another one starts. An evolution is queued first
/// and started later, when the level-up steps before it are done.
/// </summary>
public class ActivityManager
{
    [Inject] private DoumiContainer doumiContainer;
    [Inject] private SaveDataManager sdManager;

    private bool evolveQueued;

    public ActivityBase CurrentActivity { get; private set; } = new ActivityBase(ActivityBase.ActivityType.Idle);

    public event Action<ActivityBase> OnActivityUpdated;

    public void StartActivity(ActivityBase activity)
    {
        CurrentActivity = activity;
        OnActivityUpdated?.Invoke(activity);
    }

    public void QueueEvolveActivity()
    {
        evolveQueued = true;
    }

    /// <summary>
    /// Only a queued evolution starts: the model takes the type of the pet's level.
    /// </summary>
    public void StartEvolveActivity()
    {
        if (!evolveQueued)
        {
            return;
        }

        evolveQueued = false;
        var doumi = doumiContainer.GetDoumi();
        doumi.VisualManager.DoumiModel.EvolutionType = PetData.GetLevelEvolutionType(sdManager.GetSaveData().PetData.Level);
        doumi.AnimationManager.PlayAnimation(DoumiAnimation.Evolve, true);
        StartActivity(new ActivityBase(ActivityBase.ActivityType.Evolving));
    }
}
