namespace DRATEREX.Base.EventAggregator
{
    /// <summary>
    /// Event is triggered when Data fetching started.
    /// </summary>
    public class OnDataFetchStartedEvent : DPBaseEventBase
    { }

    /// <summary>
    /// Event is triggered when Data fetch not allowed.
    /// </summary>
    public class OnDataFetchNotAllowedEvent : DPBaseEventBase
    { }

    /// <summary>
    /// Event is triggered when Data fetching is faulted.
    /// </summary>
    public class OnDataFetchFailureEvent : DPBaseEventBase
    { }

    /// <summary>
    /// Event is triggered when data re-fetch requested.
    /// </summary>
    public class OnDataReFetchRequestedEvent : DPBaseEventBase
    { }
}
