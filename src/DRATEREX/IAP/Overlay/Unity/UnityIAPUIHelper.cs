using UnityEngine;

namespace DRATEREX.IAP.Overlay.Unity
{
    public static class UnityIAPUIHelper
    {
        public static bool IsLandscape()
        {
            return Screen.width > Screen.height;
        }
    }

    public static class ColorConvertor
    {
        /// <summary>
        /// Backend colors may come on the 0-255 scale; any component above 1 marks such a color,
        /// which is brought to Unity's 0-1 scale.
        /// </summary>
        public static Color Convert(Color color)
        {
            if (color.r <= 1f && color.g <= 1f && color.b <= 1f && color.a <= 1f) return color;
            return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
        }
    }
}
