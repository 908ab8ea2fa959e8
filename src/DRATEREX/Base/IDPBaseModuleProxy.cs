namespace DRATEREX.Base
{
    public interface IDPBaseModuleProxy
    {
        void LoadAndInitializeModule();
        string GetModuleKey();
        bool IsModuleOnScreen();
    }
}
