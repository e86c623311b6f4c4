/*
 * Turns a ground plan into the surfaces of a pitched roof. AddFlaechen adds the ground plan to the
 * polygon set and lets the subclass initialise it. It then runs the Ausmittlung on that plan with
 * the set, merges the result back into the set and remembers the first resulting polygon. Last, it
 * calls the InitDachneigungPolygone hook. Static and protected helpers rotate a polygon's edge
 * list and supply default slopes and heights for subclasses.
 */
using System;
using System.Collections.Generic;
using FenbeVan.BasePolygon;

namespace FenbeVan.DachTypen
{
    public abstract class CBaseSteildachFlaechenTypMitAusmittlung : CBaseSteildachFlaechenTyp
    {
        /// <summary>
        /// Set by AddFlaechen to the first polygon of the Ausmittlung result, or null when the
        /// Ausmittlung produced no polygons.
        /// </summary>
        public CPolygon GundrissMitUeberstand;
        public CBaseSteildachFlaechenTypMitAusmittlung(string _Name, string _PictID)
            : base(_Name, _PictID)
        { }
        protected abstract void InitGrundrissPolygon(CPolygon pPolygon);
        /// <summary>
        /// Returns a new list, in set order, holding the polygons for which IstDachflaeche is true;
        /// an empty set gives an empty list.
        /// </summary>
        protected List<CPolygon> GetDachflaechen(CPolygonSet PolygonSet)
        {
            List<CPolygon> Dachflaechen = new List<CPolygon>();
            foreach (CPolygon pPolygon in PolygonSet.Polygone)
            {
                if (CEigenschaftenNamen.IstDachflaeche(pPolygon))
                {
                    Dachflaechen.Add(pPolygon);
                }
            }
            return Dachflaechen;
        }
        protected override void AddFlaechen(CPolygonSet PolygonSet, out ObbeNex.Base.CSuccessResult SuccessResult)
        {
            CPolygon pPolygon = AddGrundriss(PolygonSet, out SuccessResult);
            // On failure the method stops before any Ausmittlung runs, and SuccessResult is handed
            // back as AddGrundriss set it.
            if (!ObbeNex.Base.CSuccessResult.Success(SuccessResult))
            {
                return;
            }
            ClearDachneigungInfos();
            InitGrundrissPolygon(pPolygon);
            //dachflächen:
            // 1. Grundriss mit Überstand ermitteln
            CPolygonPolygonset Grundrissset = new CPolygonPolygonset(pPolygon, PolygonSet);
            //2. Ausmittlung erzeugen
            Ausmittlung.CAusmittlungDoc pAusmittlungDoc = new Ausmittlung.CAusmittlungDoc();
            Ausmittlung.CAusmittlungHelper.NewAusmittlung(pAusmittlungDoc, Grundrissset);
            //3. Polygone Polygoneset mit PolygonSet mergen
            PolygonSet.Add(pAusmittlungDoc.pAusmittlungPolygonSet);
            // Guards the index access, since the Ausmittlung may yield an empty polygon set.
            if (pAusmittlungDoc.pAusmittlungPolygonSet.Polygone.Count>0)
            {
                GundrissMitUeberstand = pAusmittlungDoc.pAusmittlungPolygonSet.Polygone[0];
            }
            else
            {
                GundrissMitUeberstand = null;
            }
            // Runs after the merge, so an override sees the Ausmittlung polygons already in
            // PolygonSet.
            InitDachneigungPolygone(PolygonSet);
        }
        /// <summary>
        /// Returns every edge once, starting at RelStartpunktIndex and wrapping to 0; e.g. 4 edges
        /// and start 2 give edges 2, 3, 0, 1.
        /// </summary>
        protected static List<CEdge> GetEdgeArrayBzglAusrichtung(int RelStartpunktIndex, CPolygon pPolygon)
        {
            List<CEdge> arEdge = new List<CEdge>();
            CEdge pEdge;
            int p = 0;
            int pRelStartpunktIndex = RelStartpunktIndex;
            while (p < pPolygon.Edges.Count)
            {
                if (pRelStartpunktIndex >= pPolygon.Edges.Count)
                    pRelStartpunktIndex = 0;
                pEdge = pPolygon.Edges[pRelStartpunktIndex];
                arEdge.Add(pEdge);
                p++;
                pRelStartpunktIndex++;
            }
            return arEdge;
        }
        protected double GetDachneigungOderDefault(int IndexDN, double Default = 5)
        {
            double dblDefault = GetDachneigung(IndexDN);
            // Any non-positive stored slope falls back to Default, e.g. 0 gives 5.
            return (dblDefault <= 0) ? Default : dblDefault;
        }
        protected double GetDachneigung1OderDefault(double Default = 5)
        {
            return GetDachneigungOderDefault(0, Default);
        }
        protected double GetDachneigung2OderDefault(double Default = 5)
        {
            return GetDachneigungOderDefault(1, Default);
        }
        protected double GetHoeheDachknickOderDefault(double Hoehe, double Neigung, double GesamtLaengeQuer)
        {
            if (Hoehe > 0)
            {
                return Hoehe;
            }
            // Neigung is in degrees; e.g. 45° and GesamtLaengeQuer 10 give tan(45°)·10/4 = 2.5.
            double HoeheAusNeigungLaengeQuer = Math.Tan(Neigung * System.Math.PI / 180.0) * GesamtLaengeQuer / 4;
            return HoeheAusNeigungLaengeQuer;
        }
        protected double GetHoeheWalmOderDefault(double Hoehe, double Neigung, double GesamtLaengeQuer)
        {
            if (Hoehe > 0)
            {
                return Hoehe;
            }
            // Same fallback formula as GetHoeheDachknickOderDefault: a positive Hoehe wins,
            // otherwise tan(Neigung)·GesamtLaengeQuer/4.
            double HoeheAusNeigungLaengeQuer = Math.Tan(Neigung * System.Math.PI / 180.0) * GesamtLaengeQuer / 4;
            return HoeheAusNeigungLaengeQuer;
        }

        /// <summary>
        /// Empty by default; called as the last step of AddFlaechen.
        /// </summary>
        protected virtual void InitDachneigungPolygone(CPolygonSet PolygonSet)
        {
        }

    }
}
