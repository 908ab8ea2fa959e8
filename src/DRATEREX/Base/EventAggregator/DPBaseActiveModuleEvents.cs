namespace DRATEREX.Base.EventAggregator
{
    /// <summary>
    /// Event is triggered when test mode toggled.
    /// </summary>
    public class OnTestModeToggledEvent : DPBaseEventBase<bool>
    { }

    /// <summary>
    /// Event is triggered when all module launched.
    /// </summary>
    public class OnUtilitiesAndModulesLaunchedEvent : DPBaseEventBase
    { }

    /// <summary>
    /// Event is triggered when module initialized.
    /// </summary>
    public class OnModuleInitializedEvent : DPBaseEventBase<string>
    { }

    /// <summary>
    /// Event is triggered when module is on screen.
    /// (Used for activating)
    /// </summary>
    public class OnModuleOnScreenEvent : DPBaseEventBase<string, bool>
    { }
}
