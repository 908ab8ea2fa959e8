/// <summary>
/// How the reward window presents a gift box.
/// </summary>
public enum GiftBoxType
{
    Default,
}
