/*
 * Abstract base for standard roof types: each subclass supplies its type, display name,
 * wind-suction calculation type and 3D preview polygons. Static helpers tell whether an instance
 * belongs to one of the two special-handling classes. Protected helpers build a space-separated
 * description text from locale-formatted numbers. GetOtherLaenge reads length and width from
 * pDialog, so pDialog must be assigned before it is called.
 */
using ObbeNex;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using DalbeBex.Controls;
using DalbeBex.Types;
using System;
using System.Linq;
using System.Text;

namespace DalbeBex.Berechnung
{
    public abstract class CBaseNormDachtyp
    {
        /// <summary>
        /// Dialog values used by GetOtherLaenge. While this is still null, that method throws a
        /// NullReferenceException.
        /// </summary>
        public CNormDachtypDialogWerteBasisDialog pDialog = null;

        public abstract T_BaseNormDachtyp GetTyp();

        /// <summary>
        /// Defaults to zero extra effective height; subclasses may override it.
        /// </summary>
        public virtual double GetZusatzWirksameHoehe()
        {
            return 0;
        }

        public abstract CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung);

        public abstract string GetName();

        public abstract void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet);

        /// <summary>
        /// A null argument gives false. Because of the "is" test, subclasses of
        /// CNormDachtypIgnoriereBerechnung also count.
        /// </summary>
        public static bool IstNormDachtypIgnoriereBerechnung(CBaseNormDachtyp pBaseNormDachtyp)
        {
            if (pBaseNormDachtyp == null)
            {
                return false;
            }
            return pBaseNormDachtyp is CNormDachtypIgnoriereBerechnung;
        }

        public static bool IstNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie(CBaseNormDachtyp pBaseNormDachtyp)
        {
            if (pBaseNormDachtyp == null)
            {
                return false;
            }
            return pBaseNormDachtyp is CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie;
        }

        /// <summary>
        /// True if either of the two checks above matches. Null gives false, because both checks
        /// return false for it.
        /// </summary>
        public static bool IstNormDachtyp_SpezialBehandlungWieIgnorierenOderWorstCase(CBaseNormDachtyp pBaseNormDachtyp)
        {
            if (IstNormDachtypIgnoriereBerechnung(pBaseNormDachtyp))
            {
                return true;
            }
            if (IstNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie(pBaseNormDachtyp))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skips empty text and puts exactly one space between pieces, so the result never starts
        /// with a space; "A" then "B" gives "A B". A null Text throws on Length.
        /// </summary>
        protected static void AppendText(StringBuilder Result, string Text)
        {
            if (Text.Length == 0)
            {
                return;
            }

            if (Result.Length > 0)
            {
                Result.Append(" ");
            }

            Result.Append(Text);
        }

        protected static void AppendLB(StringBuilder Result, double m_Laenge, double m_Breite)
        {
            // Produces the pattern "{Laenge}m x {Breite}m" from the two locale-formatted values.
            AppendText(Result, String.Format("{0}m x {1}m", CCommon.FormatLocale(m_Laenge, 2, true), CCommon.FormatLocale(m_Breite, 2, true)));
        }

        protected static void AppendWert(StringBuilder Result, string Bezeichnung, double Wert)
        {
            // Values within 0.0009 of zero are left out together with their label. For example,
            // 0.0005 adds nothing, while 0.001 adds the label followed by the formatted value with
            // "m".
            if (Math.Abs(Wert) <= 0.0009)
            {
                return;
            }
            AppendText(Result, Bezeichnung);
            AppendText(Result, String.Format("{0}m", CCommon.FormatLocale(Wert, 3, true)));
        }

        protected static void AppendNeigung(StringBuilder Result, string Bezeichnung, double Wert)
        {
            AppendText(Result, Bezeichnung);
            AppendText(Result, String.Format("{0}°", CCommon.FormatLocale(Wert, 2, true)));
            AppendText(Result, Bezeichnung);
        }

        public double GetOtherLaenge(double Wert)
        {
            // Uses a tolerance of 0.01. With length 12 and width 8, Wert 12.005 returns 8 and Wert
            // 7.995 returns 12. The length is checked first, so if both match, the width is
            // returned.
            if (Math.Abs(Wert - pDialog.m_Laenge) < 0.01)
            {
                return pDialog.m_Breite;
            }
            if (Math.Abs(Wert - pDialog.m_Breite) < 0.01)
            {
                return pDialog.m_Laenge;
            }
            // When Wert matches neither side, the assertion fires and the larger of the two sides
            // is returned.
            CObject.ASSERT(false);
            return Math.Max(pDialog.m_Breite, pDialog.m_Laenge);
        }

        /// <summary>
        /// Defaults to true; subclasses may override it.
        /// </summary>
        public virtual bool BraucheNormDachtyp_PolygonUndEdge()
        {
            return true;
        }
    }
}
