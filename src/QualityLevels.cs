/// <summary>
/// Each value is its index in the project's quality settings list, so QualitySettings'
/// level casts straight to it.
/// </summary>
public enum QualityLevels
{
    iOSBad = 0,
    iOSLow = 1,
    iOSMiddle = 2,
    iOSHigh = 3,
    iOSDefault = 4,
    AndroidLow = 5,
    AndroidMiddle = 6,
    AndroidHigh = 7
}
