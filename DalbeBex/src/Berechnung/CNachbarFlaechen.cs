/*
 * Finds the calculation objects that share an edge with a given one. The first overload scans the
 * document's objects, skipping the object itself and any without an original polygon. It appends
 * each object with an edge that IstGleich matches. The second overload gets that edge from a
 * CKantenBerechnung and returns without adding anything when it, its object or the edge is null.
 * Results are appended to the caller's list, which is not cleared first.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using System;

namespace DalbeBex.Berechnung
{
    public class CNachbarFlaechen
    {

        public static void GetNachbarFlaechen(CBaseWindsogDocument pDoc, CEdge pOriginalEdge, CBerechnungsObject pBerechnungsObject, CBerechnungsObjectArray Array)
        {
            for (int i = 0; i < pDoc.BerechnungsObjectArray.Count; i++)
            {
                CBerechnungsObject O = pDoc.BerechnungsObjectArray[i];
                if (O != pBerechnungsObject)
                {
                    if (O.pOriginalPolygon != null)
                    {
                        for (int j = 0; j < O.pOriginalPolygon.Edges.Count; j++)
                        {
                            // Every edge of O is compared, so one object can match more than once.
                            if (O.pOriginalPolygon.Edges[j].IstGleich(pOriginalEdge, false))
                            {
                                // Keeps each neighbour in the list once, even when several edges
                                // match or the caller's list already held it.
                                if (Array.IndexOf(O) < 0)
                                {
                                    Array.Add(O);
                                }
                            }
                        }
                    }
                }
            }
        }
        public static void GetNachbarFlaechen(CBaseWindsogDocument pDoc, CKantenBerechnung pKantenBerechnung, CBerechnungsObjectArray Array)
        {
            if (pKantenBerechnung == null)
            {
                return;
            }
            if (pKantenBerechnung.pBerechnungsObject == null)
            {
                return;
            }
            CEdge OriginalEdge = pKantenBerechnung.GetOriginalEdge();
            if (OriginalEdge == null)
            {
                return;
            }
            GetNachbarFlaechen(pDoc, OriginalEdge, pKantenBerechnung.pBerechnungsObject, Array);
        }
    }
}
