/*
 * Static helpers that turn an unordered list of edges into a connected, consistently oriented
 * chain and derive values from it. SortiereEdgesFuerPolygonzug orders edges by walking shared
 * vertices, marking visited edges through each edge's Flag. GetPolygonZug builds on it: it retries
 * from the chain's far end when the walk stopped early and emits new edges flipped so each starts
 * where the previous one ended. GetFlaecheHelper uses that chain to sum signed triangle areas, and
 * the remaining methods look up neighboring edges, vertices and duplicate edges by reference.
 */
using ObbeNex;
using ObbeNex.Base;
using System;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    public class CPolygonZug
    {
        /// <summary>
        /// Collects unvisited edges (Flag false) that touch the vertex as p1 or p2 by reference;
        /// the output list is cleared first.
        /// </summary>
        private static void SucheInzidenteKanten(CVertex pVertex, List<CEdge> Edges, List<CEdge> InzidenteKanten)
        {
            InzidenteKanten.Clear();
            for (int i = 0; i < Edges.Count; i++)
            {
                var strecke = Edges[i];
                if (strecke.Flag == false)
                {
                    if (strecke.p1 == pVertex || strecke.p2 == pVertex)
                    {
                        InzidenteKanten.Add(strecke);
                    }
                }
            }
        }

        // Ergebnis: Es werden insgesamt alle Strecken von Edges in einer
        // Kettenstruktur angeordnet.
        public static bool SortiereEdgesFuerPolygonzug(List<CEdge> Edges, CVertex StartPoint)
        {
            List<CEdge> OrigenEdges = new List<CEdge>();
            List<CEdge> InzidenteKanten = new List<CEdge>();
            bool StartVertex;

            // Resets every Flag, so the input edges themselves are modified; with no StartPoint,
            // the first edge's p1 is used.
            for (int i = 0; i < Edges.Count; i++)
            {
                var strecke = Edges[i];
                strecke.Flag = false;
                if (StartPoint == null)
                {
                    StartPoint = strecke.p1;
                }
            }

            // On the first step, only an edge starting at StartPoint (its p1) is taken, which
            // fixes the direction. If no edge starts there, that round takes nothing, and later
            // rounds accept an edge from either end. The walk stops when no unvisited edge touches
            // the current vertex.
            StartVertex = true;
            while (true)
            {
                SucheInzidenteKanten(StartPoint, Edges, InzidenteKanten);
                
                if (InzidenteKanten.Count == 0)
                {
                    // kein weiter Kante mehr => Ende
                    break;
                }
                for (int i = 0; i < InzidenteKanten.Count; i++)
                {
                    var pStrecke = InzidenteKanten[i];
                    if (StartVertex)
                    {
                        if (StartPoint != pStrecke.p1)
                        {
                            continue;
                        }
                        else
                        {
                            StartPoint = pStrecke.p2;
                            OrigenEdges.Add(pStrecke);
                            pStrecke.Flag = true;
                            break;
                        }
                    }
                    else
                    {
                        // Moves to the far end of the edge, whichever way it points.
                        if (StartPoint == pStrecke.p1)
                        {
                            StartPoint = pStrecke.p2;
                        }
                        else
                        {
                            StartPoint = pStrecke.p1;
                        }
                        pStrecke.Flag = true;
                        OrigenEdges.Add(pStrecke);
                    }
                }
                StartVertex = false;
            }
            // The list is replaced by the edges that were reached; unreached edges are dropped and
            // the method still returns true, so callers detect a broken walk by the shorter count.
            Edges.Clear();
            Edges.AddRange(OrigenEdges);
            return true;
        }


        public static List<CEdge> GetPolygonZug(List<CEdge> _OrigEdges)
        {
            List<CEdge> OutEdges = new List<CEdge>();
            GetPolygonZug(_OrigEdges, OutEdges);
            return OutEdges;
        }

        public static void GetPolygonZug(List<CEdge> _OrigEdges, List<CEdge> NewEdges)
        {
            List<CEdge> InEdges = new List<CEdge>();
            InEdges.AddRange(_OrigEdges);

            SortiereEdgesFuerPolygonzug(InEdges, null);

            // Example: for an open chain given as B-C, A-B, the walk from B reaches only B-C.
            // Walking that edge from B ends at C, and the second sort from C reaches both edges.
            if (InEdges.Count != _OrigEdges.Count)
            {
                // Sortierung hat nicht geklappt!
                // Wir suchen an der falschen Stelle!
                // Neuer Start am erreichten Ende der Kette.
                CVertex EndPoint = _OrigEdges[0].p1;
                foreach (var e in InEdges)
                {
                    EndPoint = GetNextCurrentVertex(EndPoint, e);
                }

                InEdges.Clear();
                InEdges.AddRange(_OrigEdges);
                SortiereEdgesFuerPolygonzug(InEdges, EndPoint);
            }

            // Needs at least two edges after sorting; with fewer, InEdges[1] throws. The output
            // edges are new objects that carry the input edges' properties and share their vertex
            // objects.
            CEdge Edge1 = InEdges[0];
            CEdge Edge2 = InEdges[1];

            CEdge Strecke = new CEdge();
            NewEdges.Add(Strecke);
            Strecke.CopyEigenschaftenFrom(Edge1);
            // The first edge is flipped if its p1 is shared with the second edge, so that it ends
            // at the shared vertex.
            if ((Edge1.p1 == Edge2.p1) || (Edge1.p1 == Edge2.p2))
            {
                Strecke.p1 = Edge1.p2;
                Strecke.p2 = Edge1.p1;
            }
            else
            {
                Strecke.p1 = Edge1.p1;
                Strecke.p2 = Edge1.p2;
            }

            for (int i = 1; i < InEdges.Count; i++)
            {
                Edge1 = NewEdges[i - 1];
                Edge2 = InEdges[i];


                Strecke = new CEdge();
                Strecke.CopyEigenschaftenFrom(Edge2);
                NewEdges.Add(Strecke);
                // Each later edge is flipped when its p1 is not where the previous output edge
                // ended. Example: for the chain A-B then C-B, A-B stays and C-B becomes B-C.
                if (Edge1.p2 != Edge2.p1)
                {
                    Strecke.p1 = Edge2.p2;
                    Strecke.p2 = Edge2.p1;
                }
                else
                {
                    Strecke.p1 = Edge2.p1;
                    Strecke.p2 = Edge2.p2;
                }
            }
        }
        internal static void CopyKoordinaten(CVertex pZiel, CVertex pQuelle, bool Modus2D)
        {
            pZiel.x = pQuelle.x;
            pZiel.y = pQuelle.y;
            // In 2D mode, z is set to 0.
            pZiel.z = Modus2D ? 0.0 : pQuelle.z;
        }
        internal static double GetDreieckFlaeche(CVertex A, CVertex B, CVertex C)
        {
            /*  Quelle:     Bronstein-Semendjajew           Ausgabe 1979, Taschenbuch der Mathematik, Seite 648
            
            Flächeninhalt Delta ist: Delta = 1/2 * |a b|, wenn a = (x1 , y1) und b = (x2 , y2)
                                                   |c d|
            */
            double a = A.GetLaenge(B);
            double b = B.GetLaenge(C);
            double c = C.GetLaenge(A);
            // Heron's formula gives the unsigned area from the three side lengths, and the sign
            // comes from the 2D cross product of B-A and C-A. Example: A(0,0), B(1,0), C(0,1) have
            // sides 1, √2 and 1, so s ≈ 1.707; the product is 0.25 and the area 0.5. The cross
            // product is positive, so the result is 0.5.
            double s = (a + b + c) / 2;
            s = s * (s - a) * (s - b) * (s - c);
            // Rounding on a degenerate triangle can make the product slightly negative; that case
            // returns 0.
            if (s < 0)
            {
                return 0;
            }
            else
            {
                double F = Math.Sqrt(s);
                double area = ((B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x)) / 2.0;

                if (area < 0)
                {
                    F *= -1;
                }
                return F;
            }
        }
        public static double GetFlaecheHelper(List<CEdge> pEdges, bool Modus2D)
        {
            List<CEdge> pPolygonZug = new List<CEdge>();

            if (pEdges == null)
                return 0;

            // Fewer than three edges cannot bound an area, so the result is 0.
            if (pEdges.Count < 3)
                return 0;

            double flaeche = 0; // Fläche insgesamt
            GetPolygonZug(pEdges, pPolygonZug);

            CVertex v1 = new CVertex();
            CVertex v2 = new CVertex();
            CVertex v3 = new CVertex();

            var v = pPolygonZug[0];
            CopyKoordinaten(v1, v.p1, Modus2D);

            // Fans triangles from the chain's first vertex over every edge except the first and
            // last, adding signed areas so that parts turning the other way subtract. Example: for
            // the square (0,0), (1,0), (1,1), (0,1), edges 1 and 2 give triangles of 0.5 each, for
            // a total of 1; the opposite traversal direction gives -1.
            for (int k = 1; k < pPolygonZug.Count - 1; k++)
            {
                v = pPolygonZug[k];
                CopyKoordinaten(v2, v.p1, Modus2D);
                CopyKoordinaten(v3, v.p2, Modus2D);

                flaeche += GetDreieckFlaeche(v1, v2, v3);
            }
            return flaeche;
        }
        /// <summary>
        /// Ermittelt alle VERTICEs zu den Edges, die im Polygon liegen.
        /// </summary>
        /// <param name="Edges"></param>
        /// <returns></returns>
        public static List<CVertex> GetVertices(List<CEdge> Edges)
        {
            // Unique vertices by reference, in first-seen order; distinct vertex objects at the
            // same coordinates are all kept.
            List<CVertex> Vertices = new List<CVertex>();
            foreach (var e in Edges)
            {
                foreach (var v in e.Vertices)
                {
                    if (Vertices.IndexOf(v) < 0)
                    {
                        // Das noch nicht drin is
                        Vertices.Add(v);
                    }
                }
            }

            return Vertices;
        }

        /// <summary>
        /// Returns the first edge not already in BisherigeEdges whose vertex at position Index is
        /// the start vertex by reference, or null.
        /// </summary>
        private static CEdge GetNextOrPrevEdge(CVertex pStartVertex, List<CEdge> Edges, int Index, List<CEdge> BisherigeEdges)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                var pEdge = Edges[i];

                if (BisherigeEdges.IndexOf(pEdge) >= 0)
                {
                    continue;
                }

                if (pEdge.Vertices[Index] == pStartVertex)
                {
                    return pEdge;
                }
            }
            return null;
        }
        private static CEdge GetNextOrPrevEdge(CVertex pStartVertex, List<CEdge> Edges, int FirstIndex, int SecondIndex, List<CEdge> BisherigeEdges)
        {
            CEdge pNextStrecke = GetNextOrPrevEdge(pStartVertex, Edges, FirstIndex, BisherigeEdges);
            if (pNextStrecke != null)
            {
                return pNextStrecke;
            }
            pNextStrecke = GetNextOrPrevEdge(pStartVertex, Edges, SecondIndex, BisherigeEdges);
            if (pNextStrecke != null)
            {
                return pNextStrecke;
            }
            return null;
        }
        /// <summary>
        /// GetNextEdge prefers an edge starting at the vertex and falls back to one ending there;
        /// GetPrevEdge prefers an edge ending there.
        /// </summary>
        public static CEdge GetNextEdge(CVertex pStartVertex, List<CEdge> Edges, List<CEdge> BisherigeEdges)
        {
            return GetNextOrPrevEdge(pStartVertex, Edges, 0, 1, BisherigeEdges);
        }
        public static CEdge GetPrevEdge(CVertex pStartVertex, List<CEdge> Edges, List<CEdge> BisherigeEdges)
        {
            return GetNextOrPrevEdge(pStartVertex, Edges, 1, 0, BisherigeEdges);
        }
        /// <summary>
        /// Returns the other end of the edge, or null when the vertex is neither end by reference.
        /// </summary>
        public static CVertex GetNextCurrentVertex(CVertex pOldCurrentVertex, CEdge pEdge)
        {
            if (pOldCurrentVertex == pEdge.p1)
            {
                return pEdge.p2;
            }
            else if (pOldCurrentVertex == pEdge.p2)
            {
                return pEdge.p1;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns an edge of the set that matches pEdge through IstGleich (with true passed as its
        /// flag), so the caller reuses it. If none matches, pEdge itself is returned, and it is
        /// appended to the set's edges when InsertAndRemove is true.
        /// </summary>
        public static CEdge GetDoppelteKante(CPolygonSet pPolygonSet, CEdge pEdge, bool InsertAndRemove)
        {
            for (int i = 0; i < pPolygonSet.Edges.Count; i++)
            {
                var pNext = pPolygonSet.Edges[i];
                if (pNext.IstGleich(pEdge, true))
                {
                    pEdge = pNext;
                    return pEdge;
                }
            }
            if (InsertAndRemove)
            {
                pPolygonSet.Edges.Add(pEdge);
            }
            return pEdge;
        }
    }
}
