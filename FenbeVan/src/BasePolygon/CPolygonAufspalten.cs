using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Cuts an area into two along a chord between two of its corners.
    /// </summary>
    public static class CPolygonAufspalten
    {
        /// <summary>
        /// a and b must be corners of p (edges crossing the cut are split beforehand). p keeps the
        /// edges from a to b, the returned new area gets those from b to a; both get the new chord
        /// edge a-b, which is added to ps.Edges. The new area takes over p's properties and the
        /// areas p is subtracted from. The caller inserts it into ps.Polygone. Null if a or b is
        /// no corner of p or both are the same.
        /// </summary>
        public static CPolygon Aufspalten(CPolygonSet ps, CPolygon p, CVertex a, CVertex b)
        {
            List<CEdge> Ring = new List<CEdge>();
            p.GetEdges(Ring, a, true);

            int Count = Ring.Count;
            int ib = -1;
            for (int i = 1; i < Count; i++)
            {
                if (Ring[i].p1 == b)
                    ib = i;
            }
            if (Count < 3 || Ring[0].p1 != a || ib < 0)
                return null;

            // Ring holds new edges along the ring; map them back to p's own edge objects.
            List<CEdge> Teil1 = new List<CEdge>();
            List<CEdge> Teil2 = new List<CEdge>();
            for (int i = 0; i < Count; i++)
            {
                CEdge pEdge = null;
                foreach (CEdge e in p.Edges)
                {
                    if (e.IstGleich(Ring[i], true))
                    {
                        pEdge = e;
                        break;
                    }
                }
                if (i < ib)
                    Teil1.Add(pEdge);
                else
                    Teil2.Add(pEdge);
            }

            CEdge Sehne = new CEdge(a, b);
            ps.Edges.Add(Sehne);

            CPolygon pNew = new CPolygon();
            pNew.CopyEigenschaftenFrom(p);
            pNew.Abzugsflaechen.AddRange(p.Abzugsflaechen);
            pNew.Edges.AddRange(Teil2);
            pNew.Edges.Add(Sehne);

            p.Edges.Clear();
            p.Edges.AddRange(Teil1);
            p.Edges.Add(Sehne);
            return pNew;
        }
    }
}
