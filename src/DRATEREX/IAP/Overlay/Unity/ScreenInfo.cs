/*
 * Answers IScreenInfo queries: whether the screen is covered comes from DPBase.IsOnScreen, and
 * orientation comes from UnityIAPUIHelper.
 */
using DRATEREX.Base;
using DRATEREX.IAP.Overlay.UI;

namespace DRATEREX.IAP.Overlay.Unity
{
    public class ScreenInfo : IScreenInfo
    {
        public bool IsScreenCovered()
        {
            return DPBase.IsOnScreen;
        }
        
        public bool IsLandscape()
        {
            return UnityIAPUIHelper.IsLandscape();
        }
    }
}
