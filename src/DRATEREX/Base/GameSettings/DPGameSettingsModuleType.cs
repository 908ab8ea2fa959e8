/*
 * Lists the module kinds a game settings entry can have.
 */
namespace DRATEREX.Base.GameSettings
{
    public enum DPGameSettingsModuleType
    {
        NONE,
        SFX,
        MUSIC,
        RESETIAP,
        RESETGAME,
        CUSTOM
    }
}
