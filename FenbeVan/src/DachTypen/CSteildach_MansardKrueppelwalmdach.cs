/*
 * Half-hip roof whose normal faces get a roof break instead of a plain slope. The inherited
 * InitTraufen still splits the edges; the override passes slope 1, slope 2 and the height to
 * SetDachknick for the normal edges and keeps the hip settings for the hip edges. The height input
 * is relabelled but still writes m_HoeheWalm.
 */
using System.Collections.Generic;
using System.Windows;
using ObbeNex;
using FenbeVan.Ausmittlung;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;

namespace FenbeVan.DachTypen
{
    class CSteildach_MansardKrueppelwalmdach : CSteildach_Krueppelwalmdach
    {
        public CSteildach_MansardKrueppelwalmdach()
        {
            m_Name = "Walm-Mansarddach";
            m_PictID = "steildach_mansarddach_mit_krueppelwalm.png";
        }
        protected override void InitNormalUndWalm(List<CEdge> EdgeArrayWalm, List<CEdge> EdgeArrayNormal)
        {
            double Dachneigung1 = GetDachneigung1OderDefault(5);
            // Slope 2 defaults to half of slope 1, so 40 degrees gives 20.
            double Dachneigung2 = GetDachneigung2OderDefault(Dachneigung1/2.0);
            double Walmhoehe = GetHoeheWalmOderDefault(m_HoeheWalm, Dachneigung1, EdgeArrayWalm[0].GetLaenge());

            // Die Flächen neben der Walm.
            foreach (CEdge Kante in EdgeArrayNormal)
            {
                CAusmittlungHelper.SetDachknick(Kante, Dachneigung1, Dachneigung2, Walmhoehe);
                CAusmittlungHelper.SetTraufueberstand(Kante, m_UeberstandTraufe);
            }

            // Die Walmflächen.
            foreach (CEdge Kante in EdgeArrayWalm)
            {
                CAusmittlungHelper.SetWalmflaeche(Kante, Dachneigung2, Walmhoehe);
                CAusmittlungHelper.SetTraufueberstand(Kante, m_UeberstandTraufe);
            }
        }

        protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
        {
            List<CPolygon> Dachflaechen = GetDachflaechen(PolygonSet);
            // Six faces: 0 and 1 in slope group 0, 2 to 5 in group 1; any other count only
            // asserts.
            if(Dachflaechen.Count == 6)
            {
                AddDachneigungPolygon(0, Dachflaechen[0]);
                AddDachneigungPolygon(0, Dachflaechen[1]);
                AddDachneigungPolygon(1, Dachflaechen[2]);
                AddDachneigungPolygon(1, Dachflaechen[3]);
                AddDachneigungPolygon(1, Dachflaechen[4]);
                AddDachneigungPolygon(1, Dachflaechen[5]);
            }
            else
            {
                CObject.ASSERT(false);
            }
        }
        protected override CValueEingabeAssistentHelper GetHoeheWalmEingabe()
        {
            return new CHoeheWalmtraufeEingabeAssistentHelper("vert. Höhe Mansarde",
                delegate(double v) { m_HoeheWalm = v; },
                delegate() { return m_HoeheWalm; }
                );
        }
    }
}
