namespace DRATEREX.Base.EventAggregator
{
    /// <summary>
    /// Event is triggered while cp getting received.
    /// </summary>
    public class OnCPReceiveDataEvent : DPBaseEventBase<string>
    { }

    /// <summary>
    /// Event is triggered while custom game data getting received.
    /// </summary>
    public class OnCustomGameReceiveDataEvent : DPBaseEventBase<string>
    { }

    /// <summary>
    /// Event is triggered while iap getting received.
    /// </summary>
    public class OnIAPReceiveDataEvent : DPBaseEventBase<string>
    { }
}
