/// <summary>
/// Three device quality tiers, declared from low to high.
/// </summary>
public enum DeviceQualities
{
    Low,
    Middle,
    High
}
