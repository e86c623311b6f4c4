/*
 * Builds an offset outline of a polygon. Each edge is shifted sideways by the width the callback
 * returns for it, or by 0 without a callback, and neighbouring shifted lines are intersected to
 * give the new corners. Edge i of the result copies the properties of ordered edge i. The result
 * and its edges and vertices are appended to pPolygonSet.
 */
using System;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    public static class CNeuerUmriss
    {
        public delegate double T_GetUeberstandFct(CEdge pEdge);
        public static CPolygon NeuerUmriss(CPolygonSet pPolygonSet, CPolygon pPolygon, T_GetUeberstandFct GetUeberstand, bool ImUhrzeigerSinn = true)
        {
            var PolSet2 = new CPolygonSet();
            var bishEdges = new List<CEdge>();
            double r = Math.PI / 2;
            // Needs at least one edge; the traversal starts at that edge's first vertex.
            var Edge = pPolygon.Edges[0];
            var v1 = Edge.Vertices[0];
            pPolygon.GetEdges(bishEdges, v1, ImUhrzeigerSinn);

            //einmal alle Linien des Polygons berechnen und die Schnittpunkte nach aussen geschoben speichern
            for (int i = 0; i < bishEdges.Count; i++)
            {
                int ibef = i > 0 ? i - 1 : bishEdges.Count - 1;
                Edge = bishEdges[i];
                var EdgeAlt = bishEdges[ibef];
                var v1A = EdgeAlt.Vertices[0];
                var v2A = EdgeAlt.Vertices[1];
                v1 = Edge.Vertices[0];
                CVertex v2 = Edge.Vertices[1];
                // The loop relies on the ordered edges meeting head to tail.
                ObbeNex.CObject.ASSERT((object)v2A == (object)v1);
                var BreiteAlt = GetUeberstand != null ? GetUeberstand(EdgeAlt) : 0;
                var h = GetUeberstand != null ? GetUeberstand(Edge) : 0;
                // Each pair of points lies on the edge moved by its width. The side it moves to
                // follows from the sign of r and the traversal direction.
                var v1B = CVertex.DrehePunkt2D(v1A, v2A, (BreiteAlt), -r);
                var v1C = CVertex.DrehePunkt2D(v2A, v1A, (BreiteAlt), r);
                var v2B = CVertex.DrehePunkt2D(v2, v1, (h), r);
                var v2C = CVertex.DrehePunkt2D(v1, v2, (h), -r);
                var EdA = new CEdge(v1B, v1C);
                var EdH = new CEdge(v2B, v2C);

                var vS = EdA.Schnittpunkt(EdH, true);
                // Parallel neighbours have no intersection, so the corner shifted along the
                // current edge is used instead.
                if (vS == null)
                    vS = v2C;
                // Corner i lies at the start of edge i, so new edge i, from corner i to corner
                // i+1, runs beside original edge i.
                PolSet2.Vertices.Add(vS);
            }
            CPolygon Ergebnis = new CPolygon();
            //dann die Edges als Linien herausholen und neues Polygon damit machen
            for (int i = 0; i < PolSet2.Vertices.Count; i++)
            {
                int iNach = i < PolSet2.Vertices.Count - 1 ? i + 1 : 0;
                Edge = new CEdge(PolSet2.Vertices[i], PolSet2.Vertices[iNach]);
                PolSet2.Edges.Add(Edge);
                Ergebnis.Edges.Add(Edge);
                var EdgeAlt = bishEdges[i];
                Edge.CopyEigenschaftenFrom(EdgeAlt);
            }
            if (Ergebnis != null)
            {
                pPolygonSet.Polygone.Add(Ergebnis);
                pPolygonSet.Edges.AddRange(PolSet2.Edges);
                pPolygonSet.Vertices.AddRange(PolSet2.Vertices);
            }
            return Ergebnis;
        }
    }
}
