/*
 * Wraps a set of closed polygon paths in the integer coordinates of the Clipper library, so that
 * polygons can be combined by boolean operations and turned back into the project's vertex, edge
 * and polygon objects. Constructors scale edges or points by ConvFaktor into paths. AddPath then
 * sets each path's winding, so that outlines and holes can be told apart by orientation.
 * Clip_Diff, Clip_Int, Clip_Union and Clip_Xor feed two instances into one Clipper run and return
 * a new instance holding the result. VereinfacheGPCVertexStruktur cleans those paths, AddTo writes
 * them as new vertices, edges and polygons into a CPolygonSet, and the area and right-angle checks
 * read the same m_Paths list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenbeVan.PolygonClipper;

namespace FenbeVan.BasePolygon
{
    public class CClipperPolygon
    {
        /// <summary>
        /// Scale between real coordinates and Clipper integers: 1000 units per real unit.
        /// Coordinates therefore keep three decimals, and areas in Clipper units are 1000² =
        /// 1,000,000 times the real area.
        /// </summary>
        private static double ConvFaktor = 1000;

        #region Konstruktoren

        public CClipperPolygon()
        {

        }

        public CClipperPolygon(CPolygon Parent, T_Create_HoleOption Hole = T_Create_HoleOption.NoHole)
            : this(Parent.Edges, Hole)
        {

        }

        /// <summary>
        /// The edge list returned by CPolygonZug.GetPolygonZug is flattened into one path, and the
        /// hole option decides its winding.
        /// </summary>
        public CClipperPolygon(List<CEdge> Edges, T_Create_HoleOption Hole = T_Create_HoleOption.NoHole)
        {
            List<CEdge> ZugFolge = CPolygonZug.GetPolygonZug(Edges);
            AddPath(GetAsPath(ZugFolge), Hole);
        }

        public CClipperPolygon(IEnumerable<CVector2D> Vertices, T_Create_HoleOption Hole = T_Create_HoleOption.NoHole)
        {
            AddPath(GetAsPath(Vertices), Hole);
        }

        /// <summary>
        /// Only x and y of each vertex go into the path; z is not carried over.
        /// </summary>
        public CClipperPolygon(IEnumerable<CVertex> _Vertices, T_Create_HoleOption Hole = T_Create_HoleOption.NoHole)
        {
            List<CVector2D> Vertices = new List<CVector2D>();
            foreach (CVertex v in _Vertices)
            {
                Vertices.Add(new CVector2D(v.x, v.y));
            }
            AddPath(GetAsPath(Vertices), Hole);
        }

        #endregion Konstruktoren

        #region Propertie

        /// <summary>
        /// Each inner list is one contour, closed implicitly: AddTo and the angle check connect the
        /// last point back to the first. Orientation marks holes (see IsHole). The clip, cleanup,
        /// area and export methods read this list, and the cleanup methods rewrite it in place.
        /// </summary>
        public List<List<IntPoint>> m_Paths = new List<List<IntPoint>>();

        #endregion Propertie

        #region Identifizierung

        /// <summary>
        /// NoChange keeps the point order as given. Hole or NoHole reverses the path when its
        /// orientation does not match, so afterwards a NoHole path has positive Clipper orientation
        /// and a Hole path negative. The list passed in is reversed in place and stored as is.
        /// </summary>
        private void AddPath(List<IntPoint> p, T_Create_HoleOption Hole = T_Create_HoleOption.NoHole)
        {
            if (Hole != T_Create_HoleOption.NoChange)
            {
                bool ToBeHole = Hole == T_Create_HoleOption.Hole;
                bool IstHole = IsHole(p);

                if (ToBeHole != IstHole)
                {
                    p.Reverse();
                }
            }

            m_Paths.Add(p);
        }

        /// <summary>
        /// Clipper.Orientation is true for a positive signed area, so a path with negative area
        /// counts as a hole. The same sign makes holes subtract in GetFlaeche.
        /// </summary>
        private static bool IsHole(List<IntPoint> p)
        {
            return !Clipper.Orientation(p);
        }

        #endregion Identifizierung

        #region Umrechnung

        /// <summary>
        /// The cast truncates toward zero instead of rounding: 1.2349 becomes 1234 and -1.2349
        /// becomes -1234, so anything below a thousandth is lost.
        /// </summary>
        private static long ConvToClipper(double v)
        {
            return (long)(v * ConvFaktor);
        }


        /// <summary>
        /// Inverse scaling, e.g. 1234 gives 1.234.
        /// </summary>
        private static double ConvFromClipper(long v)
        {
            return ((double)v) / ConvFaktor;
        }


        private static IntPoint VertexToClipperPoint(double x, double y)
        {
            return new IntPoint(ConvToClipper(x), ConvToClipper(y));
        }

        private static IntPoint VertexToClipperPoint(CVertex v)
        {
            return VertexToClipperPoint(v.x, v.y);
        }

        private static IntPoint VertexToClipperPoint(CVector2D v)
        {
            return VertexToClipperPoint(v.x, v.y);
        }

        /// <summary>
        /// Collects the points of all edges in order. Where one edge ends at the point the next one
        /// starts, the repeated point is dropped by the overload below.
        /// </summary>
        private static List<IntPoint> GetAsPath(List<CEdge> Edges)
        {
            List<CVector2D> Vertices = new List<CVector2D>();
            foreach (CEdge e in Edges)
            {
                foreach (CVertex v in e.Vertices)
                {
                    Vertices.Add(new CVector2D(v.x, v.y));
                }
            }
            return GetAsPath(Vertices);
        }


        /// <summary>
        /// A point is dropped only when it equals the previous kept point after scaling. For
        /// example, 1.0001 and 1.0004 both become 1 and collapse into one point. A last point equal
        /// to the first is kept.
        /// </summary>
        private static List<IntPoint> GetAsPath(IEnumerable<CVector2D> Vertices)
        {
            List<IntPoint> p = new List<IntPoint>();
            foreach (CVector2D v in Vertices)
            {
                IntPoint NeuClipperPoint = VertexToClipperPoint(v.x, v.y);
                if (p.Count > 0)
                {
                    IntPoint VorgaengerClipperPoint = p[p.Count - 1];
                    if (NeuClipperPoint == VorgaengerClipperPoint)
                    {
                        continue;
                    }
                }
                p.Add(NeuClipperPoint);
            }
            return p;
        }

        #endregion Umrechnung

        #region Clip

        //Clip_Diff
        public static CClipperPolygon Clip_Diff(CClipperPolygon Subject, CClipperPolygon Clip)
        {
            return CClipperPolygon.Clip(Subject, Clip, ClipType.ctDifference);
        }

        //Clip_Int
        public static CClipperPolygon Clip_Int(CClipperPolygon Subject, CClipperPolygon Clip)
        {
            return CClipperPolygon.Clip(Subject, Clip, ClipType.ctIntersection);
        }

        //Clip_Union
        public static CClipperPolygon Clip_Union(CClipperPolygon Subject, CClipperPolygon Clip)
        {
            return CClipperPolygon.Clip(Subject, Clip, ClipType.ctUnion);
        }

        //Clip_Xor
        public static CClipperPolygon Clip_Xor(CClipperPolygon Subject, CClipperPolygon Clip)
        {
            return CClipperPolygon.Clip(Subject, Clip, ClipType.ctXor);
        }

        /// <summary>
        /// Both instances' paths are added as closed polygons and evaluated with even-odd filling,
        /// so nested paths alternate between inside and outside whatever their orientation. Result
        /// paths come straight from Clipper, without the orientation step of AddPath. Null is
        /// returned only when Execute reports failure; an empty result is an instance with no
        /// paths.
        /// </summary>
        static CClipperPolygon Clip(CClipperPolygon Subject, CClipperPolygon Clip, ClipType op)
        {
            
            Clipper c = new Clipper();
            c.AddPaths(Subject.m_Paths, PolyType.ptSubject, true);
            c.AddPaths(Clip.m_Paths, PolyType.ptClip, true);

            CClipperPolygon Ergebnis = new CClipperPolygon();
            if (c.Execute(op, Ergebnis.m_Paths, PolyFillType.pftEvenOdd))
            {
                return Ergebnis;
            }

            return null;
        }

        #endregion Clip

        #region AufsichtPolygon erzeugen

        /// <summary>
        /// For callers that do not need the list of outer polygons.
        /// </summary>
        public void AddTo(CPolygonSet PolygonSet)
        {
            List<CPolygon> Polygone = new List<CPolygon>();
            AddTo(PolygonSet, Polygone);
        }

        /// <summary>
        /// Every path becomes a new CPolygon in PolygonSet. Outer paths are appended to Polygone,
        /// which may already hold polygons from earlier calls.
        /// </summary>
        public void AddTo(CPolygonSet PolygonSet, List<CPolygon> Polygone)
        {
            List<CPolygon> Abzugsflaechen = new List<CPolygon>();

            foreach (List<IntPoint> pt in m_Paths)
            {
                CPolygon p = AddTo(PolygonSet, pt);
                if (IsHole(pt))
                {
                    Abzugsflaechen.Add(p);
                }
                else
                {
                    Polygone.Add(p);
                }
            }

            //Abzugsflaechen auf die Steildachflaeche verteilen
            if (Abzugsflaechen.Count > 0 && Polygone.Count == 1)
            {
                // The link is made only when Polygone holds exactly one outer polygon: each hole
                // polygon gets that outer polygon added to its Abzugsflaechen list. With several
                // outer polygons no link is made.
                CPolygon Aufsichtsflaeche = Polygone[0];
                foreach (CPolygon p in Abzugsflaechen)
                {
                    p.Abzugsflaechen.Add(Aufsichtsflaeche);
                }
            }
        }

        /// <summary>
        /// Clipper.Area is in scaled units, so MinFlaeche is compared against the real area times
        /// 1,000,000, and the 0.001 used by callers removes only paths of practically zero area.
        /// The loop runs backwards so that RemoveAt does not skip a path.
        /// </summary>
        private void EntferneNullFlaechen(double MinFlaeche)
        {
            for (int i = m_Paths.Count - 1; i >= 0; i--)
            {
                if (Math.Abs(Clipper.Area(m_Paths[i])) <= MinFlaeche)
                {
                    m_Paths.RemoveAt(i);
                }
            }
        }

        private static bool VerticesIdentisch(IntPoint v1, IntPoint v2)
        {
            if (v1.X != v2.X) return false;
            if (v1.Y != v2.Y) return false;
            return true;
        }


        /// <summary>
        /// Index 0 wraps to the last point, so the contour is treated as closed.
        /// </summary>
        private static int GetPrevIndex(List<CVector2D> contour, int Index)
        {
            int PrevIndex = Index - 1;
            if (PrevIndex < 0)
            {
                PrevIndex = contour.Count - 1;
            }
            return PrevIndex;
        }

        
        /// <summary>
        /// The last index wraps to 0, matching GetPrevIndex.
        /// </summary>
        private static int GetNextIndex(List<CVector2D> contour, int Index)
        {
            int NextIndex = Index + 1;
            if (NextIndex >= contour.Count)
            {
                NextIndex = 0;
            }
            return NextIndex;
        }

        /// <summary>
        /// Distance from C to the infinite line through A and B, not to the segment. C is projected
        /// with r_S = dot(C−A, B−A)/|B−A|², taking GetLaenge2D as the distance. Example A(0,0),
        /// B(10,0), C(5,0.03): r_S = 50/100 = 0.5, S = (5,0), result 0.03. If A and B coincide, the
        /// large start value is returned, so the point is never treated as collinear.
        /// </summary>
        private static double GetAbstand(CVector2D A, CVector2D B, CVector2D C)
        {
            double minAbstand = 10000000000;

            CVector2D S = new CVector2D();
            double denominator = A.GetLaenge2D(B);
            if (denominator > 0)
            {
                double r_S = ((C.x - A.x) * (B.x - A.x) + (C.y - A.y) * (B.y - A.y)) / (denominator * denominator);

                S.x = A.x + r_S * (B.x - A.x);
                S.y = A.y + r_S * (B.y - A.y);

                minAbstand = S.GetLaenge2D(C);
            }

            return minAbstand;
        }

        private static bool VorgaengerUndNachfolgerLiegenAufEinerLinie(List<CVector2D> contour, int Index)
        {
            int VorGaengerIndex = GetPrevIndex(contour, Index);
            int NachfolgerIndex = GetNextIndex(contour, Index);

            CVector2D V = contour[VorGaengerIndex];
            CVector2D P = contour[Index];
            CVector2D N = contour[NachfolgerIndex];

            // The tolerance 0.05 is in real units, since the contour holds converted-back
            // coordinates. A tip that runs out and back along one line also lies on the line
            // through its neighbours, so it is removed too.
            double minAbstand = GetAbstand(V, N, P);

            return minAbstand <= 0.05;
        }

        private static List<CVector2D> GetGPCVertexArray(List<IntPoint> vertex_list)
        {
            List<CVector2D> contour = new List<CVector2D>();

            //doppelte Vertices filtern
            int I;
            // Compares cyclically with the previous point, so each run of equal neighbours keeps
            // one point, and a closing point equal to the first leaves a single copy.
            for (I = 0; I < vertex_list.Count; I++)
            {
                int PrevIndex;
                if (I == 0)
                {
                    PrevIndex = vertex_list.Count - 1; //Letzter Eckpunkt = Vorgänger des 1. Eckpunkts
                }
                else
                {
                    PrevIndex = I - 1;
                }

                if (!VerticesIdentisch(vertex_list[I], vertex_list[PrevIndex]))
                {
                    contour.Add(GetAsVector2D(vertex_list[I]));
                }
            }

            int Count;
            // Removes one collinear point per pass and restarts, because each removal changes the
            // neighbours of the points around it. The loop stops when a full pass removes nothing.
            do
            {
                Count = contour.Count;
                for (int i = 0; i < contour.Count; i++)
                {
                    if (VorgaengerUndNachfolgerLiegenAufEinerLinie(contour, i))
                    {
                        contour.RemoveAt(i);
                        break;
                    }
                }
            }
            while (contour.Count != Count);

            return contour;
        }

        /// <summary>
        /// Each path goes to real coordinates, is simplified by GetGPCVertexArray and is converted
        /// back with GetAsPath. Paths whose area collapsed through these removals are dropped
        /// afterwards.
        /// </summary>
        private void EntferneDoppeltePunkte()
        {
            for (int i = 0; i < m_Paths.Count; i++)
            {
                List<CVector2D> p = GetGPCVertexArray(m_Paths[i]);
                List<IntPoint> p1 = GetAsPath(p);
                m_Paths[i] = p1;
            }

            EntferneNullFlaechen(0.001);
        }

        private static void RemoveVertex(List<IntPoint> contour, int Index)
        {
            contour.RemoveAt(Index);
        }

        /// <summary>
        /// Indices run over the contour twice so that spikes across the wrap-around are found. A
        /// point equal to the one two steps later marks a spike going out and back; the higher index
        /// is removed first so the lower index stays valid. Only one spike is removed per call.
        /// </summary>
        private bool EntferneLeerePolygonSpitzen(List<IntPoint> contour)
        {
            List<int> Indices = new List<int>();
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < contour.Count; j++)
                {
                    Indices.Add(j);
                }
            }

            for (int i = 0; i < Indices.Count - 2; i++)
            {
                if (VerticesIdentisch(contour[Indices[i]], contour[Indices[i + 2]]))
                {
                    RemoveVertex(contour, Math.Max(Indices[i + 1], Indices[i + 2]));
                    RemoveVertex(contour, Math.Min(Indices[i + 1], Indices[i + 2]));
                    return true;
                }
            }

            return false;
        }

        private void EntferneLeerePolygonSpitzen()
        {
            for (int i = 0; i < m_Paths.Count; i++)
            {
                // Repeats on the same path until no spike is found, since removing one can expose
                // another: X A B C B A Y becomes X A B A Y and then X A Y.
                while (EntferneLeerePolygonSpitzen(m_Paths[i]))
                {
                }
            }
        }

        /// <summary>
        /// The steps run in order: near-zero paths first, then duplicate and collinear points, then
        /// out-and-back spikes. The spike step runs last and does not recheck areas.
        /// </summary>
        public void VereinfacheGPCVertexStruktur()
        {
            EntferneNullFlaechen(0.001);
            EntferneDoppeltePunkte();
            EntferneLeerePolygonSpitzen();
        }

        /// <summary>
        /// Creates a fresh CVertex for every point, even when the set already holds one at the same
        /// place, and links consecutive points with new edges. The last edge joins the final point
        /// to the first, e.g. P0..P3 give P0-P1, P1-P2, P2-P3, P3-P0. The polygon is appended to
        /// PolygonSet.Polygone and also returned.
        /// </summary>
        internal CPolygon AddTo(CPolygonSet PolygonSet, List<IntPoint> pt)
        {
            List<CVertex> Vertices = new List<CVertex>();
            for (int i = 0; i < pt.Count; i++)
            {
                Vertices.Add(AddTo(PolygonSet, pt[i]));
            }

            //Aufsichtspolygon erzeugen
            CPolygon p = new CPolygon();
            for (int i = 0; i < Vertices.Count; i++)
            {
                CVertex v1 = Vertices[i];
                CVertex v2 = (i + 1) >= Vertices.Count ? Vertices[0] : Vertices[i + 1];
                CEdge e = AddTo(PolygonSet, v1, v2);
                p.Edges.Add(e);
            }

            PolygonSet.Polygone.Add(p);
            return p;
        }

        /// <summary>
        /// z is set to 0, and the new vertex is not added to any set.
        /// </summary>
        public static CVertex GetAsVertex(IntPoint pt)
        {
            return new CVertex(ConvFromClipper(pt.X), ConvFromClipper(pt.Y), 0);
        }

        public static CVector2D GetAsVector2D(IntPoint pt)
        {
            CVector2D V = new CVector2D(ConvFromClipper(pt.X), ConvFromClipper(pt.Y));
            return V;
        }

        internal CVertex AddTo(CPolygonSet PolygonSet, IntPoint pt)
        {
            CVertex V = GetAsVertex(pt);
            PolygonSet.Vertices.Add(V);
            return V;
        }

        internal CEdge AddTo(CPolygonSet PolygonSet, CVertex v1, CVertex v2)
        {
            CEdge E = new CEdge(v1, v2);
            PolygonSet.Edges.Add(E);
            return E;
        }

        #endregion AufsichtPolygon erzeugen

        #region Vierecke erzeugen

        /// <summary>
        /// Adds the four corners as one path in the given order, without AddPath's orientation step
        /// or dropping of equal neighbours. The corner order alone therefore decides whether the
        /// path counts as a hole.
        /// </summary>
        public void Make4Eck(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            List<IntPoint> pt = new List<IntPoint>();
            pt.Add(VertexToClipperPoint(x1, y1));
            pt.Add(VertexToClipperPoint(x2, y2));
            pt.Add(VertexToClipperPoint(x3, y3));
            pt.Add(VertexToClipperPoint(x4, y4));
            m_Paths.Add(pt);
        }

        #endregion Vierecke erzeugen

        #region Flaecheninhalt

        /// <summary>
        /// Signed area, converted from scaled units squared. A 2 by 2 square is 2000 by 2000 in
        /// Clipper units with area 4,000,000, giving 4. A path oriented as a hole gives a negative
        /// value.
        /// </summary>
        public double GetFlaeche(List<IntPoint> pt)
        {
            return Clipper.Area(pt) / (ConvFaktor * ConvFaktor);
        }

        /// <summary>
        /// Sums signed areas, so paths oriented as holes are subtracted from the outlines.
        /// </summary>
        public double GetFlaeche()
        {
            double dFlaeche = 0;

            foreach (List<IntPoint> pt in m_Paths)
            {
                double dIstFlaeche = GetFlaeche(pt);
                dFlaeche += dIstFlaeche;
            }

            return dFlaeche;
        }

        #endregion Flaecheninhalt

        #region Rechtwinkelpruefung

        /// <summary>
        /// Vectors point from cur to its neighbours. The GetAngle result is turned from radians
        /// into degrees and folded down by 180 while above 180. The corner passes within 2 degrees
        /// of 0 or 90; the integer scaling does not change angles.
        /// </summary>
        private static bool RechterWinkel(IntPoint cur, IntPoint prev, IntPoint next)
        {
            CVertex V1 = new CVertex(prev.X - cur.X, prev.Y - cur.Y, 0);
            CVertex V2 = new CVertex(next.X - cur.X, next.Y - cur.Y, 0);
            double dWinkel = Math.Abs(180 * V1.GetAngle(V2)) / Math.PI;
            while (dWinkel > 180)
            {
                dWinkel -= 180;
            }

            if (Math.Abs(dWinkel - 0) < 2)
            {
                return true;
            }
            if (Math.Abs(dWinkel - 90) < 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each point is checked against its cyclic neighbours, and the first failing corner ends
        /// the check; an empty path passes.
        /// </summary>
        private static bool FlaecheIstRechtwinklig(List<IntPoint> p)
        {
            for (int i = 0; i < p.Count; i++)
            {
                int v1 = i == 0 ? p.Count - 1 : i - 1;
                int v2 = i == p.Count - 1 ? 0 : i + 1;

                if (!RechterWinkel(p[i], p[v1], p[v2]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// All paths, holes included, must pass; an instance without paths returns true.
        /// </summary>
        private static bool FlaecheIstRechtwinklig(List<List<IntPoint>> p)
        {
            foreach (List<IntPoint> p1 in p)
            {
                if (!FlaecheIstRechtwinklig(p1))
                {
                    return false;
                }
            }
            return true;
        }

        public bool FlaecheIstRechtwinklig()
        {
            return FlaecheIstRechtwinklig(m_Paths);
        }

        #endregion Rechtwinkelpruefung

        #region Geometrie

        /// <summary>
        /// Returns false only when Clipper reports failure; disjoint polygons return true with
        /// Flaeche 0. The magnitude is taken because the sign of the summed area depends on the
        /// result's orientation.
        /// </summary>
        public static bool GetSchnittFlaecheDirekt(CClipperPolygon polygon1, CClipperPolygon polygon2, out double Flaeche)
        {
            Flaeche = 0;

            CClipperPolygon Gemeinsam = CClipperPolygon.Clip_Int(polygon1, polygon2);
            if (Gemeinsam == null)
            {
                return false;
            }
         
            Flaeche = Math.Abs(Gemeinsam.GetFlaeche());

            return true;
        }
        #endregion Geometrie

    }
}
