/*
 * Mansard roof that puts a roof break on every eave edge, using slope 1, slope 2 and one height
 * for all edges. The default height uses the shortest edge's length. The height lives in its own
 * field with its own input appended to the base inputs, and eight faces map to two slope groups.
 */
using System.Collections.Generic;
using ObbeNex;
using FenbeVan.Ausmittlung;
using FenbeVan.Dachtypen;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;

namespace FenbeVan.DachTypen
{
    class CSteildach_Mansarddach : CSteildach_Walmdach_2DN
    {
        protected double m_HoeheMansarde;
        public CSteildach_Mansarddach()
        {
            m_Name = "Mansarddach";
            m_PictID = "steildach_mansarddach.png";
        }
        protected override void InitTraufen(List<CEdge> Traufen)
        {

            // Found once before the loop, so every edge gets the same break height.
            CEdge pKuerzesteLinie = GetKuerzesteLinie(Traufen);
            double Dachneigung1 = GetDachneigung1OderDefault(5);
            double Dachneigung2 = GetDachneigung2OderDefault(Dachneigung1/2.0);
            double Walmhoehe = GetHoeheWalmOderDefault(m_HoeheMansarde, Dachneigung1, pKuerzesteLinie.GetLaenge());
            foreach (CEdge pTraufe in Traufen)
            {
                CAusmittlungHelper.SetDachknick(pTraufe, Dachneigung1, Dachneigung2, Walmhoehe);
                CAusmittlungHelper.SetTraufueberstand(pTraufe, m_UeberstandTraufe);
            }
        }

        public override List<CValueEingabeAssistentHelper> GetValueWahl()
        {
            List<CValueEingabeAssistentHelper> Result = base.GetValueWahl();
            Result.Add(new CHoeheWalmtraufeEingabeAssistentHelper("vert. Höhe Mansarde",
                delegate(double v) { m_HoeheMansarde = v; },
                delegate() { return m_HoeheMansarde; }
                ));
            return Result;
        }
        protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
        {
            List<CPolygon> Dachflaechen = GetDachflaechen(PolygonSet);
            // Faces 0 to 3 go to slope group 0, faces 4 to 7 to group 1; any other count only
            // asserts.
            if (Dachflaechen.Count == 8)
            {
                AddDachneigungPolygon(0, Dachflaechen[0]);
                AddDachneigungPolygon(0, Dachflaechen[1]);
                AddDachneigungPolygon(0, Dachflaechen[2]);
                AddDachneigungPolygon(0, Dachflaechen[3]);
                AddDachneigungPolygon(1, Dachflaechen[4]);
                AddDachneigungPolygon(1, Dachflaechen[5]);
                AddDachneigungPolygon(1, Dachflaechen[6]);
                AddDachneigungPolygon(1, Dachflaechen[7]);
            }
            else
            {
                CObject.ASSERT(false);
            }
        }
    }
}
