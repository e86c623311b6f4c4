/*
 * Reads the operating system's theme and main display info through Xamarin.Essentials and swallows
 * any exception, so callers get fallback values instead. InitCurrentDesign stores both in static
 * fields. Until it runs, m_DisplayInfo is null and m_Density reports 1.0.
 */
using System;
using Xamarin.Essentials;

namespace ObbeNex.Base
{
    public static class COSDesignHelper
    {
        public static bool m_bOSIsDark;
        public static DisplayInfo? m_DisplayInfo;

        public static AppTheme GetSafeAppTheme()
        {
            try
            {
                return AppInfo.RequestedTheme;
            }
            catch (Exception)
            {
            }
            return AppTheme.Unspecified;
        }

        private static DisplayInfo? GetSafeDisplayInfo()
        {
            try
            {
                return DeviceDisplay.MainDisplayInfo;
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static double m_Density
        {
            get
            {
                return GetSafeDensity();
            }
        } 

        static double GetSafeDensity()
        {
            if (m_DisplayInfo == null)
            {
                return 1.0;
            }
            // A missing or near-zero density (below 0.001) falls back to 1.0, so callers that
            // scale or divide by it still get a usable factor.
            if (m_DisplayInfo.Value.Density < 0.001)
            {
                return 1.0;
            }
            return m_DisplayInfo.Value.Density;
        }

        public static void InitCurrentDesign()
        {
            m_bOSIsDark = GetSafeAppTheme() == AppTheme.Dark;
            m_DisplayInfo = GetSafeDisplayInfo();
        }
    }
}
