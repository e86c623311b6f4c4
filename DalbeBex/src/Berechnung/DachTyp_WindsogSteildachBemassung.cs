/*
 * Lists that collect roof dimensions. A flat list rejects near-duplicates by IstAehnlich, can sort
 * by rounded length, and adds every entry to the drawing. A second level groups dimensions by
 * their base edge. Before drawing, each group orders its endpoints along that edge.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using DalbeBex.Types;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CWindsogSteildachBemassungArray : CWindsogSteildachBemassungBaseArray
    {
    }
    public class CWindsogSteildachBemassungBaseArray : List<CWindsogSteildachBemassung>
    {
        public CWindsogSteildachBemassung GetItem(CWindsogSteildachBemassung pItem)
        {
            foreach (CWindsogSteildachBemassung v1 in this)
            {
                if (v1.IstAehnlich(pItem))
                    return v1;
            }
            return null;
        }
        /// <summary>
        /// Duplicates found by IstAehnlich are dropped, and the entry that was added first is kept.
        /// </summary>
        public void AddItem(CWindsogSteildachBemassung pItem)
        {
            if (GetItem(pItem) != null)
                return;
            this.Add(pItem);
        }

        /// <summary>
        /// Lengths within 0.001 of each other compare as equal, which fits the three-decimal
        /// rounding in GetLaenge.
        /// </summary>
        private static int Compare_Bemassung_Laenge(CWindsogSteildachBemassung b1, CWindsogSteildachBemassung b2)
        {
            return CCompare.Compare(
                b1.GetLaenge(),
                b2.GetLaenge(),
                0.001);
        }

        public void Sortiere()
        {
            this.Sort(Compare_Bemassung_Laenge);
        }

        public void BuildBemassung(CPolygonSet PolygonSet)
        {
            foreach (CWindsogSteildachBemassung Bemassung in this)
            {
                Bemassung.EinfuegenMassInZeichnung(PolygonSet);
            }
        }
    }
    public class CWindsogSteildachKantenBemassung
    {
        public CEdge pBasisEdge;
        public CWindsogSteildachBemassungBaseArray Bemassungen = new CWindsogSteildachBemassungBaseArray();

        /// <summary>
        /// The endpoints must be normalised before drawing, so all dimensions on one edge point the
        /// same way. Both steps need pBasisEdge to be set.
        /// </summary>
        public void BuildBemassung(CPolygonSet PolygonSet)
        {
            foreach (CWindsogSteildachBemassung Bemassung in Bemassungen)
            {
                Bemassung.NormiereBemassung(pBasisEdge);
            }
            Bemassungen.BuildBemassung(PolygonSet);
        }
    }
    public class CWindsogSteildachKantenBemassungArray : List<CWindsogSteildachKantenBemassung>
    {
        private CWindsogSteildachKantenBemassung GetItem(CEdge pBasisEdge)
        {
            foreach (CWindsogSteildachKantenBemassung v1 in this)
            {
                // Groups are matched by reference, so two equal but separate edge objects form
                // separate groups.
                if (v1.pBasisEdge == pBasisEdge)
                    return v1;
            }
            return null;
        }

        public void AddBemassung(CWindsogSteildachBemassung pBemassung, CEdge pBasisEdge)
        {
            // A dimension without a base edge is not recorded at all.
            if (pBasisEdge == null)
                return;
            CWindsogSteildachKantenBemassung pKantenBemassung = this.GetItem(pBasisEdge);
            if (pKantenBemassung == null)
            {
                this.Add(pKantenBemassung = new CWindsogSteildachKantenBemassung());
                pKantenBemassung.pBasisEdge = pBasisEdge;
            }
            pKantenBemassung.Bemassungen.AddItem(pBemassung);
        }
    }
}
