/*
 * Builds closed polygons inside a CPolygonSet so that neighbouring polygons can share vertex and
 * edge objects. AddVertex returns a stored vertex within 1e-05 of the point or appends a new one.
 * AddEdge returns a stored edge joining the same two vertex objects, in either direction, or
 * appends a new one. The MakePolygon methods chain the vertices and close the loop. The polygon
 * itself is not added to pPolygonSet.Polygone.
 */
using ObbeNex;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    public class CMakePolygon
    {
        public static CVertex AddVertex(CPolygonSet pPolygonSet, CVertex v, bool VerwendeAltePunkte = true)
        {
            if (VerwendeAltePunkte)
            {
                // Searches backwards from the newest vertex and stops at MindestIndexVertex, so
                // vertices below that index are never reused by this overload.
                for (int i = pPolygonSet.Vertices.Count - 1; i >= pPolygonSet.MindestIndexVertex; i--)
                {
                    CVertex vg = pPolygonSet.Vertices[i];
                    if (v.IstGleich(vg, 1e-05))
                    {
                        return vg;
                    }
                }
            }
            // A new object is built from v, so the caller's vertex itself is never stored in the
            // set.
            var vNeu = new CVertex(v);
            pPolygonSet.Vertices.Add(vNeu);
            return vNeu;
        }
        /// <summary>
        /// Unlike the CVertex overload, this search runs down to index 0, and a new vertex gets z =
        /// 0.
        /// </summary>
        public static CVertex AddVertex(CPolygonSet pPolygonSet, CVector2D v, bool VerwendeAltePunkte = true)
        {
            if (VerwendeAltePunkte)
            {
                for (int i = pPolygonSet.Vertices.Count - 1; i >= 0; i--)
                {
                    CVertex vg = pPolygonSet.Vertices[i];
                    if (vg.IstGleich(v, 1e-05))
                        return vg;
                }
            }
            var vNeu = new CVertex(v.x, v.y, 0);
            pPolygonSet.Vertices.Add(vNeu);
            return vNeu;
        }
        public static CEdge AddEdge(CPolygonSet pPolygonSet, CVertex p1, CVertex p2, bool VerwendeAltePunkte = true)
        {
            if (VerwendeAltePunkte)
            {
                for (int i = pPolygonSet.Edges.Count - 1; i >= 0; i--)
                {
                    CEdge e = pPolygonSet.Edges[i];
                    // The casts force a reference comparison, so reuse works only when both ends
                    // came from AddVertex as shared objects. A reversed match is returned as it
                    // is, so its p1 may be the caller's p2.
                    if (((object)p1 == (object)e.p1 && (object)p2 == (object)e.p2) || ((object)p2 == (object)e.p1 && (object)p1 == (object)e.p2))
                        return e;
                }
            }
            var eNeu = new CEdge(p1, p2);
            pPolygonSet.Edges.Add(eNeu);
            return eNeu;
        }
        /// <summary>
        /// With VerwendeAltePunkte false, every vertex and edge is appended anew, even if an equal
        /// one exists.
        /// </summary>
        public static CPolygon MakePolygon4(CPolygonSet pPolygonSet, CVertex v1, CVertex v2, CVertex v3, CVertex v4, bool VerwendeAltePunkte = true)
        {
            var p1 = AddVertex(pPolygonSet, v1, VerwendeAltePunkte);
            var p2 = AddVertex(pPolygonSet, v2, VerwendeAltePunkte);
            var p3 = AddVertex(pPolygonSet, v3, VerwendeAltePunkte);
            var p4 = AddVertex(pPolygonSet, v4, VerwendeAltePunkte);
            var e1 = AddEdge(pPolygonSet, p1, p2, VerwendeAltePunkte);
            var e2 = AddEdge(pPolygonSet, p2, p3, VerwendeAltePunkte);
            var e3 = AddEdge(pPolygonSet, p3, p4, VerwendeAltePunkte);
            var e4 = AddEdge(pPolygonSet, p4, p1, VerwendeAltePunkte);
            var pPolygon = new CPolygon()
            {
                Edges = { e1, e2, e3, e4 }
            };
            return pPolygon;
        }
        public static CPolygon MakePolygon4(CPolygonSet pPolygonSet, CVector2D v1, CVector2D v2, CVector2D v3, CVector2D v4, bool VerwendeAltePunkte = true)
        {
            var p1 = AddVertex(pPolygonSet, v1, VerwendeAltePunkte);
            var p2 = AddVertex(pPolygonSet, v2, VerwendeAltePunkte);
            var p3 = AddVertex(pPolygonSet, v3, VerwendeAltePunkte);
            var p4 = AddVertex(pPolygonSet, v4, VerwendeAltePunkte);
            var e1 = AddEdge(pPolygonSet, p1, p2, VerwendeAltePunkte);
            var e2 = AddEdge(pPolygonSet, p2, p3, VerwendeAltePunkte);
            var e3 = AddEdge(pPolygonSet, p3, p4, VerwendeAltePunkte);
            var e4 = AddEdge(pPolygonSet, p4, p1, VerwendeAltePunkte);
            var pPolygon = new CPolygon()
            {
                Edges = { e1, e2, e3, e4 }
            };
            return pPolygon;
        }
        public static CPolygon MakePolygon3(CPolygonSet pPolygonSet, CVertex v1, CVertex v2, CVertex v3, bool VerwendeAltePunkte = true)
        {
            var p1 = AddVertex(pPolygonSet, v1, VerwendeAltePunkte);
            var p2 = AddVertex(pPolygonSet, v2, VerwendeAltePunkte);
            var p3 = AddVertex(pPolygonSet, v3, VerwendeAltePunkte);
            var e1 = AddEdge(pPolygonSet, p1, p2, VerwendeAltePunkte);
            var e2 = AddEdge(pPolygonSet, p2, p3, VerwendeAltePunkte);
            var e3 = AddEdge(pPolygonSet, p3, p1, VerwendeAltePunkte);
            var pPolygon = new CPolygon()
            {
                Edges = { e1, e2, e3 }
            };
            return pPolygon;
        }
        public static CPolygon MakePolygon(CPolygonSet pPolygonSet, List<CVertex> vSrc, bool VerwendeAltePunkte = true)
        {
            var vNeu = new List<CVertex>();
            foreach (var h in vSrc)
            {
                vNeu.Add(AddVertex(pPolygonSet, h, VerwendeAltePunkte));
            }
            var pPolygon = new CPolygon();
            for (int i = 0; i < vNeu.Count; i++)
            {
                // Wraps to 0 to close the loop: three vertices give the edges 0-1, 1-2 and 2-0. An
                // empty list gives no edges, and one vertex gives an edge from the vertex to
                // itself.
                int iNext = (i + 1) % vNeu.Count;
                var pEdge = AddEdge(pPolygonSet, vNeu[i], vNeu[iNext], VerwendeAltePunkte);
                pPolygon.Edges.Add(pEdge);
            }
            return pPolygon;
        }
    }
}
