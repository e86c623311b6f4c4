/*
 * Half-hip roof on four eave edges. InitTraufen splits them into two hip edges and two normal
 * edges by comparing the first two lengths; InitNormalUndWalm then gives the normal edges slope 1
 * and the hip edges hip settings with slope 2 and the hip height, all with the eave overhang.
 * GetValueWahl appends a height input bound to m_HoeheWalm, and InitDachneigungPolygone maps four
 * faces to two slope groups. The mansard variant overrides InitNormalUndWalm and
 * GetHoeheWalmEingabe.
 */
using System.Collections.Generic;
using System.Windows;
using ObbeNex;
using FenbeVan.Ausmittlung;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;

namespace FenbeVan.DachTypen
{
    /// <summary>
    /// Hier gilt, dass die horizontale NEIGUNG = GEGENKATHETE zum WERT Höhe Walmtraufe über Haupttraufe wird.
    /// 
    /// Wenn Dachneigung 1 ungesetzt ist, dann wird sie automatisch auf 5 Grad gesetzt.
    /// 
    /// Neigung 1 : Typische Dachneigung (gilt für die First- und Traufseiten)
    /// Neigung 2 : Neigung der Walmflächen an den kurzen Traufen
    /// Höhe Walmtraufe: Höhenunterschied Walmtraufe zu Haupttraufe.
    /// </summary>
    class CSteildach_Krueppelwalmdach : CSteildach_Walmdach_2DN 
    {
        /// <summary>
        /// Written and read through the delegates of the height input; passed to
        /// GetHoeheWalmOderDefault together with slope 1 and the first hip edge's length.
        /// </summary>
        protected double m_HoeheWalm;
        public CSteildach_Krueppelwalmdach()
        {
            m_Name = "Krüppelwalmdach";
            m_PictID = "steildach_krueppelwalmdach.png";
        }
        protected virtual void InitNormalUndWalm(List<CEdge> EdgeArrayWalm, List<CEdge> EdgeArrayNormal)
        {
            double Dachneigung1 = GetDachneigung1OderDefault(5);
            // Without input the hip faces take the same slope as the normal faces; the mansard
            // variant defaults to half instead.
            double Dachneigung2 = GetDachneigung2OderDefault(Dachneigung1);
            // Only the first hip edge's length goes into the default height.
            double Walmhoehe = GetHoeheWalmOderDefault(m_HoeheWalm, Dachneigung1, EdgeArrayWalm[0].GetLaenge());

            // Die Flächen neben der Walm.
            foreach (CEdge Kante in EdgeArrayNormal)
            {
                CAusmittlungHelper.SetDachneigung(Kante, Dachneigung1);
                CAusmittlungHelper.SetTraufueberstand(Kante, m_UeberstandTraufe);
            }

            // Die Walmflächen.
            foreach (CEdge Kante in EdgeArrayWalm)
            {
                CAusmittlungHelper.SetWalmflaeche(Kante, Dachneigung2, Walmhoehe);
                CAusmittlungHelper.SetTraufueberstand(Kante, m_UeberstandTraufe);
            }
        }
        protected override void InitTraufen(List<CEdge> Traufen)
        {
            //EdgeArrayWalm sind die beiden kurze Traufen.
            List<CEdge> EdgeArrayWalm = new List<CEdge>();
            List<CEdge> EdgeArrayNormal = new List<CEdge>();

            // -> Die Normaldachflächen sind also die langen Traufen.
            if (Traufen[0].GetLaenge() < Traufen[1].GetLaenge())
            {
                EdgeArrayWalm.Add(Traufen[0]);
                EdgeArrayWalm.Add(Traufen[2]);
                EdgeArrayNormal.Add(Traufen[1]);
                EdgeArrayNormal.Add(Traufen[3]);
            }
            else
            {
                EdgeArrayWalm.Add(Traufen[1]);
                EdgeArrayWalm.Add(Traufen[3]);
                EdgeArrayNormal.Add(Traufen[0]);
                EdgeArrayNormal.Add(Traufen[2]);
            }

            InitNormalUndWalm(EdgeArrayWalm, EdgeArrayNormal);
        }

        /// <summary>
        /// Virtual so the mansard variant can relabel the input while writing the same field.
        /// </summary>
        protected virtual CValueEingabeAssistentHelper GetHoeheWalmEingabe()
        {
            return new CHoeheWalmtraufeEingabeAssistentHelper("Höhe Walmtraufe über Haupttraufe",
                delegate(double v) { m_HoeheWalm = v; },
                delegate() { return m_HoeheWalm; }
                );
        }
        public override List<CValueEingabeAssistentHelper> GetValueWahl()
        {
            List<CValueEingabeAssistentHelper> Result = base.GetValueWahl();
            Result.Add(GetHoeheWalmEingabe());
            return Result;
        }

        /// <summary>
        /// Faces 0 and 1 go to slope group 0, faces 2 and 3 to group 1; any other face count only
        /// triggers the assertion and adds nothing.
        /// </summary>
        protected override void InitDachneigungPolygone(CPolygonSet PolygonSet)
        {
            List<CPolygon> Dachflaechen = GetDachflaechen(PolygonSet);
            if(Dachflaechen.Count == 4)
            {
                AddDachneigungPolygon(0, Dachflaechen[0]);
                AddDachneigungPolygon(0, Dachflaechen[1]);
                AddDachneigungPolygon(1, Dachflaechen[2]);
                AddDachneigungPolygon(1, Dachflaechen[3]);
            }
            else
            {
                CObject.ASSERT(false);
            }
        }
    }
}
