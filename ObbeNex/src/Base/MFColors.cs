/*
 * Central colour palette as static properties, each computing a new Color on every read. The
 * dark-mode dependent colours therefore follow a changed design mode without any reload. The blue
 * menu and button colours and the signal colours stay fixed.
 */
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    /// <summary>
    /// Farben der App. Vorder- und Hintergrund sowie die Listenfarben folgen dem Dunkelmodus
    /// (CBackgroundForegroundDesignModeItem.IstDarkmode) und werden bei jedem Zugriff ermittelt.
    /// </summary>
    public static class MFColors
    {
        public static Color m_MFBlau => Color.FromRgb(0, 84, 159);

        /// <summary>
        /// Dark mode gives a black background with white text, and the reverse otherwise; list row
        /// colour 1 reuses this background.
        /// </summary>
        public static Color m_ColorWindowBackground => CBackgroundForegroundDesignModeItem.IstDarkmode() ? Color.Black : Color.White;
        public static Color m_ColorForeground => CBackgroundForegroundDesignModeItem.IstDarkmode() ? Color.White : Color.Black;

        public static Color m_MenuBk => m_MFBlau;
        public static Color m_MenuBtnText => Color.White;
        public static Color m_BtnBk => m_MFBlau;
        public static Color m_BtnText => Color.White;

        public static Color m_ListViewSelColor => CBackgroundForegroundDesignModeItem.IstDarkmode() ? Color.FromRgb(30, 70, 120) : Color.FromRgb(190, 215, 245);
        // Alternating row colours, e.g. rows 0, 2, 4 take colour 1.
        public static Color m_ListViewItemColor1 => m_ColorWindowBackground;
        /// <summary>
        /// Row colour 2 is a near-black grey in dark mode and a light grey otherwise, so alternate
        /// rows stand out against the background in both modes.
        /// </summary>
        public static Color m_ListViewItemColor2 => CBackgroundForegroundDesignModeItem.IstDarkmode() ? Color.FromRgb(35, 35, 35) : Color.FromRgb(242, 242, 242);

        public static Color m_Warnung => Color.FromRgb(230, 120, 0);
        public static Color m_GetRedColor => Color.Red;
        public static Color m_GetGreenColor => Color.FromRgb(0, 160, 0);
        public static Color m_GetBlueColor => Color.Blue;
        public static Color m_GetVioletColor => Color.Violet;
        public static Color m_GetGrayColor => Color.Gray;
    }
}
