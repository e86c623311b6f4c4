/*
 * Wizard steps for the row-house section of a pitched roof: one enters where the section starts,
 * measured from the left, the other where it ends, measured from the right. The abstract base
 * supplies keypad handling, preview and visibility. Subclasses map the value to
 * m_ReihenhausAbschnittStartLinks or m_ReihenhausAbschnittEndeRechts and say where the hint arrow
 * starts and ends. Each key press writes the parsed value into the roof and rebuilds the preview.
 * That rebuild also refreshes eGebLaenge and eBasis, which the maximum length depends on.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls.RadioButton;
using ObbeNex.AssistentBase;
using FenbeVan.DachTypen;
using System.Reflection.Emit;
using static SkiaSharp.Views.Forms.Helpers.PropertyConverters;
using Xamarin.Essentials;
using Microsoft.Win32.SafeHandles;
using FenbeVan.BasePolygon;
using Xamarin.Forms.Shapes;
using FenbeVan.Dachtypen;

namespace FenbeVan.Assistenten
{
    public abstract class CAssistentSchritt_ReihenhausabschnittAbstandBase : CAssistentSchritt_DachValueEingabeMitVorschau
    {
        abstract protected double GetAbstandValue();
        abstract protected void SetAbstandValue(double val);

        abstract protected double GetMaximaleLaenge();

        /// <summary>
        /// Refreshed by every GetPolygonSet call from the outline with overhang. The first edge
        /// gives the total length and direction, and the fourth edge is the base line the offsets
        /// start from. Both are null when the outline is missing or does not have exactly four
        /// edges.
        /// </summary>
        protected CEdge eGebLaenge;
        protected CEdge eBasis;

        /// <summary>
        /// Distances along the building direction from eBasis: the first places the green marker
        /// line, the second the tip of its arrow.
        /// </summary>
        abstract protected double Hint_GetOffsetBasisLinie();
        abstract protected double Hint_GetOffsetZielLinie();

        abstract protected string GetNullValueAlsText();

        public CAssistentSchritt_ReihenhausabschnittAbstandBase(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl)
                                : base(_Parent, _DachtypWahl, "Reihenhaus-Abschnitt")
        {
        }

        protected override string GetLabelValueText()
        {
            // Typed text takes precedence; with nothing typed, the label names the row house at
            // that end, e.g. "erstes Reihenhaus" for the left step.
            if (m_TastaturGridCtrl.m_ValueText.Length > 0)
                return m_TastaturGridCtrl.m_ValueText + " " + GetValueExtension();

            // liegt der Ende links oder der Anfang rechts am Ende, wird der Ort besonders benannt
            return GetNullValueAlsText();
        }

        protected override string GetValueText()
        {
            var v = GetAbstandValue();
            if (Math.Abs(v) >= 0.001)
                return String.Format("{0}", v);

            return "";
        }

        protected override string GetValueExtension()
        {
            return "m";
        }

        protected override void SetValue(double v)
        {
            SetAbstandValue(v);
        }

        

        /// <summary>
        /// Returns the first edge only for a four-edge polygon; a null polygon or any other edge
        /// count gives null.
        /// </summary>
        public static CEdge GetEdgeGesamtLaengeGebaeude(CPolygon p)
        {
            if (p == null)
                return null;

            if (p.Edges.Count != 4)
                return null;

            // this is the main direction line, it has the input lenght direction and offset
            return p.Edges[0];
        }

        static CEdge GetEdgeOffsetBasisLinie(CPolygon p)
        {
            if (p == null)
                return null;

            if (p.Edges.Count != 4)
                return null;

            return p.Edges[3];
        }

        /// <summary>
        /// Returns 0 until GetPolygonSet has found a four-edge outline, so before that GetMaxValue
        /// clamps to 0.
        /// </summary>
        protected double GetGesamtLaengeGebaeude()
        {
            if (eGebLaenge == null)
                return 0;

            return eGebLaenge.GetLaenge2D();
        }


        protected override double GetMinValue()
        {
            return 0;
        }

        /// <summary>
        /// Clamped at 0 because the subclasses subtract from the building length, which gives a
        /// negative maximum for short buildings or while the length is still 0.
        /// </summary>
        protected override double GetMaxValue()
        {
            return Math.Max(0, GetMaximaleLaenge());
        }

        protected override CPolygonSet GetPolygonSet()
        {
            var pDachTyp = GetSteildachMitAusmittlung();
            if (pDachTyp == null)
                return null;

            CPolygonSet pSet = new CPolygonSet();

            // The whole roof is drawn, but its dimensions are cleared so that only the
            // total-length dimension added below remains.
            pDachTyp.Add(pSet, out var SuccessResult);

            pSet.Bemassung.Clear();

            eGebLaenge = GetEdgeGesamtLaengeGebaeude(pDachTyp.GundrissMitUeberstand);
            eBasis = GetEdgeOffsetBasisLinie(pDachTyp.GundrissMitUeberstand);

            if ((eBasis != null) && (eGebLaenge != null))
            {
                var offsetBasis = Hint_GetOffsetBasisLinie();
                var offsetZiel = Hint_GetOffsetZielLinie();
                
                CVertex RichtungsVektor = eGebLaenge.GetRichtung(true);

                CVertex pBase1 = new CVertex(eBasis.p1);
                CVertex pBase2 = new CVertex(eBasis.p2);
                // Both base points move by offsetBasis times the direction components, so the
                // green marker runs parallel to the base edge at the entered distance.
                pBase1.Offset(offsetBasis * RichtungsVektor.x, offsetBasis * RichtungsVektor.y, 0);
                pBase2.Offset(offsetBasis * RichtungsVektor.x, offsetBasis * RichtungsVektor.y, 0);
                var pOffsetLinie = new CEdge(pBase1, pBase2);
                pOffsetLinie.Liniendicke = 2; 
                pOffsetLinie._ForegroundColor = Xamarin.Forms.Color.Green;
                pSet.Edges.Add(pOffsetLinie);

                var pMitte = pOffsetLinie.GetCenter();
                CVertex pZiel = new CVertex(pMitte);
                // The arrow starts at the marker's centre and runs the remaining distance to the
                // target offset; for the left step with start 3 that is 3 to 4, one unit on.
                double deltaOffset = offsetZiel - offsetBasis;
                pZiel.Offset(deltaOffset * RichtungsVektor.x, deltaOffset * RichtungsVektor.y, 0);

                pOffsetLinie = new CEdge(pMitte, pZiel);
                pOffsetLinie.Liniendicke = 2;
                pOffsetLinie._ForegroundColor = Xamarin.Forms.Color.Green;
                pOffsetLinie.bDrawPfeilAmEnde = true;
                pSet.Edges.Add(pOffsetLinie);

                CBemassung pBem = new CBemassung(eGebLaenge);
                pBem.ZusatzText = "Lges ";
                pSet.Bemassung.Add(pBem);

            }

            return pSet;
        }

        public override bool IsVisible()
        {
            
            var pDachTyp = GetSteildachMitAusmittlung();
            if (pDachTyp == null)
                return false;
            
            // Hidden when GetSteildachMitAusmittlung gives null or its m_bMitReihenhausAbschnitt
            // is false; base.IsVisible is not consulted.
            if (!pDachTyp.m_bMitReihenhausAbschnitt)
                return false;

            return true;
        }

        public override Task<CSuccessResult> CanLeave()
        {
            // An empty entry stores 0 and leaves at once without going through base.CanLeave.
            if (string.IsNullOrEmpty(m_TastaturGridCtrl.m_ValueText))
            {
                SetValue(0);
                return Task.FromResult(CSuccessResult.OK());
            }

            return base.CanLeave();
        }

        protected override void OnKeyDown(object sender, string taste)
        {
            base.OnKeyDown(sender, taste);

            // Empty text short-circuits before TryParse and leaves val at 0; unparsable text also
            // ends as 0, so the roof always receives a number.
            double val = 0;
            if (string.IsNullOrEmpty(m_TastaturGridCtrl.m_ValueText) || (double.TryParse(m_TastaturGridCtrl.m_ValueText, out val)))
            {
                ;
            }
            else
                val = 0;
            SetAbstandValue(val);

            m_SkiaCtrl.m_PolygonSet = GetPolygonSet();
        }

        
    }

    public class CAssistentSchritt_ReihenhausabschnittAbstandLinks : CAssistentSchritt_ReihenhausabschnittAbstandBase
    {
        public CAssistentSchritt_ReihenhausabschnittAbstandLinks(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl)
                                : base(_Parent, _DachtypWahl)
        {
        }


        protected override double GetAbstandValue()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return 0;
            return pDachTyp.m_ReihenhausAbschnittStartLinks;
        }

        protected override void SetAbstandValue(double val)
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp != null)
                pDachTyp.m_ReihenhausAbschnittStartLinks = val;
        }

        /// <summary>
        /// Leaves 1 m free: for a 20 m building the start may be at most 19 m from the left.
        /// </summary>
        protected override double GetMaximaleLaenge()
        {
            // 1 m sollten in der Mitte frei bleiben
            return GetGesamtLaengeGebaeude() - 1;
        }

        protected override double Hint_GetOffsetBasisLinie()
        {
            return GetAbstandValue();
        }

        protected override double Hint_GetOffsetZielLinie()
        {
            return Hint_GetOffsetBasisLinie() + 1;
        }

        protected override string GetLabelText()
        {
            return "Start Reihenhaus (von links)";
        }

        protected override string GetNullValueAlsText()
        {
            return "erstes Reihenhaus";
        }
    }

    public class CAssistentSchritt_ReihenhausabschnittAbstandRechts : CAssistentSchritt_ReihenhausabschnittAbstandBase
    {
        public CAssistentSchritt_ReihenhausabschnittAbstandRechts(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl)
                                : base(_Parent, _DachtypWahl)
        {
        }


        protected override double GetAbstandValue()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return 0;
            return pDachTyp.m_ReihenhausAbschnittEndeRechts;
        }

        protected override void SetAbstandValue(double val)
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp != null)
                pDachTyp.m_ReihenhausAbschnittEndeRechts = val;
        }

        /// <summary>
        /// Also subtracts the left start: a 20 m building with start 3 m allows at most 16 m from
        /// the right.
        /// </summary>
        protected override double GetMaximaleLaenge()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return 0;

            // 1 m sollten in der Mitte frei bleiben
            return GetGesamtLaengeGebaeude() - pDachTyp.m_ReihenhausAbschnittStartLinks - 1;
        }

        protected override string GetNullValueAlsText()
        {
            return "letztes Reihenhaus";
        }

        /// <summary>
        /// The marker sits at the end position measured from the left: 20 − 5 = 15 for a 20 m
        /// building with end 5 m.
        /// </summary>
        protected override double Hint_GetOffsetBasisLinie()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return 0;

            return GetGesamtLaengeGebaeude() - this.GetAbstandValue();            
        }

        /// <summary>
        /// The arrow points back to the left start, e.g. from 15 to 3, spanning the section from
        /// its end to its start.
        /// </summary>
        protected override double Hint_GetOffsetZielLinie()
        {
            var pDachTyp = GetSteildach();
            if (pDachTyp == null)
                return 0;

            return pDachTyp.m_ReihenhausAbschnittStartLinks;
        }

        protected override string GetLabelText()
        {
            return "Ende Reihenhaus (von rechts)";
        }
    }
}
