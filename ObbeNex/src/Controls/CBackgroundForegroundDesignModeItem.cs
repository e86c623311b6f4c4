/*
 * Pairs a design mode value with its display text for a selection list, and decides from the
 * configured mode whether the app currently draws dark. GetListe builds one entry for each mode
 * from First to Last. IstDarkmode is read again each time an MFColors property is evaluated.
 */
using System.Collections.Generic;
using ObbeNex.Base;

namespace ObbeNex.Controls
{
    /// <summary>
    /// Auswahl-Eintrag für den Design-Modus (hell/dunkel) und die Ermittlung, ob gerade dunkel
    /// dargestellt wird.
    /// </summary>
    public class CBackgroundForegroundDesignModeItem
    {
        public string m_Name;
        public T_BackgroundForegroundDesignMode m_Typ;

        public CBackgroundForegroundDesignModeItem(T_BackgroundForegroundDesignMode _Typ)
        {
            m_Name = GetAsText(_Typ);
            m_Typ = _Typ;
        }

        public override string ToString()
        {
            return m_Name;
        }

        public static string GetAsText(T_BackgroundForegroundDesignMode Typ)
        {
            switch (Typ)
            {
                case T_BackgroundForegroundDesignMode.WieOS:
                    return "wie Betriebssystem";
                case T_BackgroundForegroundDesignMode.ImmerHell:
                    return "immer hell";
                case T_BackgroundForegroundDesignMode.ImmerDunkel:
                    return "immer dunkel";
            }
            // Any value outside the three handled cases, such as an unexpected cast integer, shows
            // as "unbekannt" instead of throwing.
            return "unbekannt";
        }

        public static List<CBackgroundForegroundDesignModeItem> GetListe()
        {
            List<CBackgroundForegroundDesignModeItem> Liste = new List<CBackgroundForegroundDesignModeItem>();
            // The loop steps through the enum's underlying integers, so it depends on the modes
            // running consecutively from First to Last. A gap would add an entry named
            // "unbekannt".
            for (T_BackgroundForegroundDesignMode i = T_BackgroundForegroundDesignMode.First; i <= T_BackgroundForegroundDesignMode.Last; ++i)
            {
                Liste.Add(new CBackgroundForegroundDesignModeItem(i));
            }
            return Liste;
        }

        /// <summary>
        /// WieOS folgt dem zuletzt mit COSDesignHelper.InitCurrentDesign gelesenen Design des
        /// Betriebssystems.
        /// </summary>
        public static bool IstDarkmode()
        {
            switch (CProgrammKonfigurationBase.m_BackgroundForegroundDesignMode)
            {
                case T_BackgroundForegroundDesignMode.ImmerHell:
                    return false;
                case T_BackgroundForegroundDesignMode.ImmerDunkel:
                    return true;
            }
            // WieOS, and any other value without a case, falls through to the operating system's
            // dark flag.
            return COSDesignHelper.m_bOSIsDark;
        }
    }
}
