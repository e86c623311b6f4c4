/*
 * Mono-pitch roof on a rectangle. The user picks one of four eave sides, stored as an index;
 * InitGrundrissPolygon orders the edges from that index, marks the first blue, gives it the slope
 * and eave overhang, makes the other three walls with their own overhangs and records the edges in
 * three lists. GetValueWahl offers three overhang inputs whose delegates read those lists and
 * write the overhang fields, so the lists reflect the last InitGrundrissPolygon call.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using ObbeNex;
using FenbeVan.Ausmittlung;
using FenbeVan.Dachtypen;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;

namespace FenbeVan.DachTypen
{
    /// <summary>
    /// Pultdach
    /// </summary>
    public class CSteildach_Pultdach : CBaseSteildachFlaechenTypMitAusmittlung
    {
        /// <summary>
        /// 0 to 3, matching the label order in GetTraufseitenWahl; passed to
        /// GetEdgeArrayBzglAusrichtung to decide which edge becomes the eave.
        /// </summary>
        protected int m_RelStartpunktIndex;
        /// <summary>
        /// Written by the inputs from GetValueWahl and applied to the edges in
        /// InitGrundrissPolygon.
        /// </summary>
        double m_UeberstandTraufe;
        double m_UeberstandPultfirst;
        double m_UeberstandOrtgang;
        /// <summary>
        /// Filled by InitGrundrissPolygon and read by GetTraufen, GetOrtgaenge and GetPultFirst,
        /// which the overhang inputs call through delegates.
        /// </summary>
        List<CEdge> pEdgeArrayTraufe = new List<CEdge>();
        List<CEdge> pEdgeArrayOrtgang = new List<CEdge>();
        List<CEdge> pEdgeArrayPultFirst = new List<CEdge>();
        public CSteildach_Pultdach()
            : base("Pultdach", "steildach_pultdach.png")
        {
            SetGrundrissPunkte_Rechteck();
        }

        protected override void InitGrundrissPolygon(CPolygon pPolygon)
        {
            // Position 0 is used as eave, 2 as the opposite high side, 1 and 3 as the sides, so at
            // least four edges are needed.
            List<CEdge> Edges = GetEdgeArrayBzglAusrichtung(m_RelStartpunktIndex, pPolygon);
            foreach (CEdge Kante in Edges)
            {
                Kante._ForegroundColor = Kante == Edges[0] ? Color.FromRgb(0x00, 0x00, 0xff) : Color.Black; // Erkennbarkeit: Traufe ist blau markiert.
            }
            double dachneigung1 = GetDachneigung1OderDefault(5.0);
            CEdge pEdge;

            pEdge = Edges[0]; //  Traufe
            // The edge lists are cleared first, so calling this more than once keeps only the
            // current edges.
            pEdgeArrayTraufe.Clear();
            pEdgeArrayPultFirst.Clear();
            pEdgeArrayOrtgang.Clear();
            pEdgeArrayTraufe.Add(pEdge);
            CAusmittlungHelper.SetDachneigung(pEdge, dachneigung1);
            CAusmittlungHelper.SetTraufueberstand(pEdge, m_UeberstandTraufe);

            pEdge = Edges[2]; //  Pultfirst
            pEdgeArrayPultFirst.Add(pEdge);
            // Only the eave edge gets a slope; the high side and both sides are set as walls.
            CAusmittlungHelper.SetWand(pEdge);
            CAusmittlungHelper.SetTraufueberstand(pEdge, m_UeberstandPultfirst);

            pEdge = Edges[1]; // Ortgang
            pEdgeArrayOrtgang.Add(pEdge);
            CAusmittlungHelper.SetWand(pEdge);
            CAusmittlungHelper.SetTraufueberstand(pEdge, m_UeberstandOrtgang);

            pEdge = Edges[3]; // Ortgang
            pEdgeArrayOrtgang.Add(pEdge);
            CAusmittlungHelper.SetWand(pEdge);
            CAusmittlungHelper.SetTraufueberstand(pEdge, m_UeberstandOrtgang);
        }
        /// <summary>
        /// Takes effect only at the next InitGrundrissPolygon call.
        /// </summary>
        internal void SetRadioValue_Traufseitenwahl(int RadioIndex)
        {
            m_RelStartpunktIndex = RadioIndex;
        }
        public override int GetCurrentTraufseitenIndex()
        {
            return m_RelStartpunktIndex;
        }
        public override List<CTraufseitenWahlAssistentHelper> GetTraufseitenWahl()
        {
            List<CTraufseitenWahlAssistentHelper> Result = new List<CTraufseitenWahlAssistentHelper>();
            // Label order fixes the index: 0 top, 1 right, 2 bottom, 3 left.
            string[] Richtung = new string[] { "Traufe ist oben", "Traufe ist rechts", "Traufe ist unten", "Traufe ist links" };
            for (int i = 0; i < Richtung.Length; i++)
            {
                // Copied per pass so each delegate captures its own index; all passes share the
                // for variable, which would read 4 once the loop ends.
                int IndexTraufe = i;
                Result.Add(new CTraufseitenWahlAssistentHelper(Richtung[IndexTraufe], delegate { SetRadioValue_Traufseitenwahl(IndexTraufe); }, IndexTraufe));
            }
            return Result;
        }
        void GetTraufen(List<CEdge> Edges)
        {
            if (pEdgeArrayTraufe != null)
                Edges.AddRange(pEdgeArrayTraufe);
        }
        void GetOrtgaenge(List<CEdge> Edges)
        {
            if (pEdgeArrayOrtgang != null)
                Edges.AddRange(pEdgeArrayOrtgang);
        }
        void GetPultFirst(List<CEdge> Edges)
        {
            if (pEdgeArrayOrtgang != null)
                Edges.AddRange(pEdgeArrayPultFirst);
        }
        /// <summary>
        /// Returns only these three inputs, without base.GetValueWahl; each pairs an edge-list
        /// delegate with a setter and getter on its overhang field.
        /// </summary>
        public override List<CValueEingabeAssistentHelper> GetValueWahl()
        {
            return new List<CValueEingabeAssistentHelper>
            {
            new CUeberstandTraufeEingabeAssistentHelper
                (new CUeberstandEingabeAssistentHelper.T_GetUeberstandEdges(delegate(List<CEdge> edges) { GetTraufen(edges); }),
                delegate(double v) { m_UeberstandTraufe = v; },
                delegate() { return m_UeberstandTraufe; }
                ),
            new CUeberstandPultfirstEingabeAssistentHelper
                (new CUeberstandEingabeAssistentHelper.T_GetUeberstandEdges(delegate(List<CEdge> edges) { GetPultFirst(edges); }),
                delegate(double v) { m_UeberstandPultfirst = v; },
                delegate() { return m_UeberstandPultfirst; }
                ),
            new CUeberstandOrtgangEingabeAssistentHelper
                (new CUeberstandEingabeAssistentHelper.T_GetUeberstandEdges(delegate(List<CEdge> edges) { GetOrtgaenge(edges); }),
                delegate(double v) { m_UeberstandOrtgang = v; },
                delegate() { return m_UeberstandOrtgang; }
                ),
            };
        }

    }
}
