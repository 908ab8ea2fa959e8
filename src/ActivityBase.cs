/// <summary>
/// What the pet is doing now.
/// </summary>
public class ActivityBase
{
    /// <summary>
    /// The order fixes the underlying values: Idle is 0 and Evolving 12, so inserting a member
    /// renumbers those after it.
    /// </summary>
    public enum ActivityType
    {
        Idle,
        BallThrowing,
        Trampoline,
        Sleeping,
        Celebrating,
        Eating,
        Bath,
        ARBathActivity,
        ARFeedActivity,
        ARBallActivity,
        ARTrampolineActivity,
        ARSleepingActivity,
        Evolving,
    }

    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    public ActivityType Type { get; }

    public ActivityBase(ActivityType type)
    {
        Type = type;
    }
}
