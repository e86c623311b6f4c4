using ObbeNex.Base;
using ObbeNex.Pages;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using FenbeVan.XMLElement;
using System;
using System.Collections.Generic;
using System.Text;

namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Area (face) of a polygon set: a closed ring of edges. The edges and their vertices are the
    /// objects of the set, shared with neighbouring areas; the list may hold them in any order and
    /// direction, the ring is found by following shared vertices.
    /// Abzugsflaechen are the areas this area is subtracted FROM: a hole lists its outer areas,
    /// and drawing clips the hole out of each of them (CPolygonSet.GetAbzugsflaechen).
    /// </summary>
    public class CPolygon : CBaseGrafikObject
    {
        public List<CEdge> Edges = new List<CEdge>();
        public List<CPolygon> Abzugsflaechen = new List<CPolygon>();
        public T_HatchStyle Style = T_HatchStyle.STYLE_LEER;

        //--------------------------------------------------------------------------------
        /// <summary>
        /// Follows the edges from the first edge's p1 through the shared vertices. RingEdges[i] runs
        /// from RingVertices[i] to RingVertices[i+1] (the last one back to the first). False if the
        /// way does not close with at least 3 corners; surplus edges are left out.
        /// </summary>
        private bool GetRing(List<CVertex> RingVertices, List<CEdge> RingEdges)
        {
            RingVertices.Clear();
            RingEdges.Clear();
            if (Edges.Count < 2)
                return false;

            CVertex Start = Edges[0].p1;
            CVertex Cur = Edges[0].p2;
            RingVertices.Add(Start);
            RingEdges.Add(Edges[0]);
            while (Cur != Start)
            {
                CEdge Next = null;
                foreach (CEdge e in Edges)
                {
                    if (e.GehoertZuEdge(Cur) && RingEdges.IndexOf(e) < 0)
                    {
                        Next = e;
                        break;
                    }
                }
                if (Next == null)
                    return false;

                RingVertices.Add(Cur);
                RingEdges.Add(Next);
                Cur = (Next.p1 == Cur) ? Next.p2 : Next.p1;
            }
            return RingVertices.Count >= 3;
        }

        /// <summary>
        /// Signed 2D area (shoelace) of the closed vertex ring; positive counter-clockwise.
        /// </summary>
        private static double GetFlaeche2D(List<CVertex> Ring)
        {
            double f = 0;
            for (int i = 0; i < Ring.Count; i++)
            {
                CVertex a = Ring[i];
                CVertex b = Ring[(i + 1) % Ring.Count];
                f += a.x * b.y - b.x * a.y;
            }
            return f / 2;
        }

        /// <summary>
        /// Crossing test (ray towards +x); points on the border are not decided.
        /// </summary>
        private static bool IstInnerhalb(List<CEdge> Edges, double x, double y)
        {
            bool bInnen = false;
            foreach (CEdge e in Edges)
            {
                CVertex a = e.p1;
                CVertex b = e.p2;
                if (a == null || b == null)
                    continue;
                if ((a.y > y) != (b.y > y))
                {
                    double xs = a.x + (y - a.y) * (b.x - a.x) / (b.y - a.y);
                    if (x < xs)
                        bInnen = !bInnen;
                }
            }
            return bInnen;
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// 2D test: inside the edges, or within √QuadratAbstand of an edge or corner.
        /// </summary>
        public static bool PointInObject(List<CEdge> Edges, double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            foreach (CEdge e in Edges)
            {
                if (e.p1 == null || e.p2 == null)
                    continue;
                if (e.PointInObject(xKoord, yKoord, QuadratAbstand, pPolygonSet) ||
                    e.p1.PointInObject(xKoord, yKoord, QuadratAbstand, pPolygonSet))
                    return true;
            }
            return IstInnerhalb(Edges, xKoord, yKoord);
        }

        public override bool PointInObject(double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            return PointInObject(Edges, xKoord, yKoord, QuadratAbstand, pPolygonSet);
        }

        /// <summary>
        /// True if the middle of e lies inside the area (2D); used with a copy of an edge moved
        /// slightly to one side to find the side the area lies on.
        /// </summary>
        public bool Enthaelt(CEdge e)
        {
            CVertex Mitte = e.GetPointOnEdge(0.5);
            return IstInnerhalb(Edges, Mitte.x, Mitte.y);
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// Signed 2D area: positive if the ring runs counter-clockwise.
        /// </summary>
        public double GetFlaeche()
        {
            List<CVertex> Ring = new List<CVertex>();
            if (GetRing(Ring, new List<CEdge>()))
                return GetFlaeche2D(Ring);
            return CPolygonZug.GetFlaecheHelper(Edges, true);
        }

        /// <summary>
        /// Pitch of the area in degrees (0 = level, 90 = vertical); 0 if it spans no plane.
        /// </summary>
        public double GetNeigung()
        {
            CPlane Plane = new CPlane();
            if (!Plane.InitPlaneFromPolygon(this))
                return 0;
            return Math.Acos(Math.Min(1.0, Math.Abs(Plane.n.z))) * 180 / Math.PI;
        }

        /// <summary>
        /// All distinct vertices, in a new list.
        /// </summary>
        public List<CVertex> GetVertices()
        {
            return CPolygonZug.GetVertices(Edges);
        }

        /// <summary>
        /// The corners in ring order, without repeating the first one at the end.
        /// </summary>
        public List<CVertex> GetPolygonZugVertices()
        {
            List<CVertex> Ring = new List<CVertex>();
            if (GetRing(Ring, new List<CEdge>()))
                return Ring;
            return GetVertices();
        }

        /// <summary>
        /// Fills NewEdges with new edges along the ring, starting at Start (null: the first edge's
        /// p1); each edge ends where the next one starts. The new edges share the original vertices
        /// and carry the original edges' properties. ImUhrzeigerSinn = true gives the ring with
        /// positive area (counter-clockwise with y up, i.e. clockwise on the y-down screen), in
        /// which the area lies to the left of every edge; false gives the opposite direction.
        /// </summary>
        public void GetEdges(List<CEdge> NewEdges, CVertex Start, bool ImUhrzeigerSinn)
        {
            List<CVertex> Ring = new List<CVertex>();
            List<CEdge> RingEdges = new List<CEdge>();
            if (!GetRing(Ring, RingEdges))
                return;

            int Count = Ring.Count;
            List<CVertex> Von = new List<CVertex>();
            List<CVertex> Nach = new List<CVertex>();
            List<CEdge> Original = new List<CEdge>();
            bool bUmkehren = (GetFlaeche2D(Ring) < 0) == ImUhrzeigerSinn;
            for (int i = 0; i < Count; i++)
            {
                if (bUmkehren)
                {
                    int k = Count - 1 - i;
                    Von.Add(Ring[(k + 1) % Count]);
                    Nach.Add(Ring[k]);
                    Original.Add(RingEdges[k]);
                }
                else
                {
                    Von.Add(Ring[i]);
                    Nach.Add(Ring[(i + 1) % Count]);
                    Original.Add(RingEdges[i]);
                }
            }

            int Erster = Math.Max(0, Von.IndexOf(Start));

            for (int i = 0; i < Count; i++)
            {
                int j = (Erster + i) % Count;
                CEdge e = new CEdge(Von[j], Nach[j]);
                e.CopyEigenschaftenFrom(Original[j]);
                NewEdges.Add(e);
            }
        }

        /// <summary>
        /// Marks every corner as AUSSENECK (convex) or INNENECK (concave) for the ring's own
        /// winding; corners on a straight line stay UNDEF. False if the edges form no ring with an
        /// area.
        /// </summary>
        public bool SetInnenAussenEckPolygon()
        {
            List<CVertex> Ring = new List<CVertex>();
            if (!GetRing(Ring, new List<CEdge>()))
                return false;

            double Flaeche = GetFlaeche2D(Ring);
            if (Math.Abs(Flaeche) < 1e-12)
                return false;

            int Count = Ring.Count;
            for (int i = 0; i < Count; i++)
            {
                CVertex a = Ring[(i + Count - 1) % Count];
                CVertex v = Ring[i];
                CVertex b = Ring[(i + 1) % Count];
                double Kreuz = (v.x - a.x) * (b.y - v.y) - (v.y - a.y) * (b.x - v.x);
                double Laengen = v.GetLaenge2D(a) * v.GetLaenge2D(b);
                if (Math.Abs(Kreuz) <= 1e-6 * Laengen)
                    v.Inneneck = T_EckTyp.UNDEF;
                else
                    v.Inneneck = (Kreuz * Flaeche > 0) ? T_EckTyp.AUSSENECK : T_EckTyp.INNENECK;
            }
            return true;
        }

        //--------------------------------------------------------------------------------
        public bool GehoertZuPolygon(CEdge e)
        {
            return Edges.IndexOf(e) >= 0;
        }

        public bool GehoertZuPolygon(CVertex v)
        {
            foreach (CEdge e in Edges)
            {
                if (e.GehoertZuEdge(v))
                    return true;
            }
            return false;
        }

        public CClipperPolygon GetClipperPolygon()
        {
            return new CClipperPolygon(this);
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// Deep copy into ZielPolygonSet: new vertices (shared between neighbouring edges as in the
        /// original), new edges with the original edge properties, and the area's properties. All
        /// are added to the target set; Abzugsflaechen are not copied.
        /// </summary>
        public CPolygon CreateCopy(CPolygonSet ZielPolygonSet)
        {
            List<CVertex> OriginalVertices = GetVertices();
            List<CVertex> NewVertices = new List<CVertex>();
            foreach (CVertex v in OriginalVertices)
            {
                NewVertices.Add(new CVertex(v));
            }

            CPolygon pNewPolygon = new CPolygon();
            pNewPolygon.CopyEigenschaftenFrom(this);
            foreach (CEdge e in Edges)
            {
                CEdge pNewEdge = new CEdge(NewVertices[OriginalVertices.IndexOf(e.p1)], NewVertices[OriginalVertices.IndexOf(e.p2)]);
                pNewEdge.CopyEigenschaftenFrom(e);
                pNewPolygon.Edges.Add(pNewEdge);
                ZielPolygonSet.Edges.Add(pNewEdge);
            }
            ZielPolygonSet.Vertices.AddRange(NewVertices);
            ZielPolygonSet.Polygone.Add(pNewPolygon);
            return pNewPolygon;
        }

        /// <summary>
        /// For CPolygonSet.CreateCopy: Dest.Edges line up with Src.Edges by index, an edge not found
        /// there gets its own copy. The new area is appended to Dest.Polygone; its Abzugsflaechen
        /// are set by the caller.
        /// </summary>
        public CPolygon CreateCopy_OhneAbzugsflaechen(CPolygonSet Src, CPolygonSet Dest)
        {
            CPolygon pNewPolygon = new CPolygon();
            pNewPolygon.CopyEigenschaftenFrom(this);
            foreach (CEdge e in Edges)
            {
                int Index = Src.Edges.IndexOf(e);
                if (Index >= 0 && Index < Dest.Edges.Count)
                    pNewPolygon.Edges.Add(Dest.Edges[Index]);
                else
                    pNewPolygon.Edges.Add(e.CreateCopy(Src, Dest));
            }
            Dest.Polygone.Add(pNewPolygon);
            return pNewPolygon;
        }

        public override void CopyEigenschaftenFrom(CBaseGrafikObject _Other)
        {
            base.CopyEigenschaftenFrom(_Other);
            if (_Other is CPolygon p)
            {
                Style = p.Style;
            }
        }

        //--------------------------------------------------------------------------------
        public override void AddInfo(StringBuilder sb, CPolygonSet Parent)
        {
            base.AddInfo(sb, Parent);
            CCommon.AppendText(sb, string.Format("Fläche = {0:0.00} m²", Math.Abs(GetFlaeche())), "\n");
        }

        public override void AddVertices(List<CVertex> Vertices)
        {
            foreach (CEdge e in Edges)
            {
                CEdge.AddVerticesIfNotExist(Vertices, e);
            }
        }

        public override void GetAll(List<CBaseGrafikObject> All)
        {
            base.GetAll(All);
            foreach (CEdge e in Edges)
            {
                e.GetAll(All);
            }
        }

        public override void SelectAll(CPolygonSet ps)
        {
            base.SelectAll(ps);
            foreach (CEdge e in Edges)
            {
                e.SelectAll(ps);
            }
        }

        public static string FormatNewName(int ArrayCount)
        {
            return string.Format("F{0}", ArrayCount + 1);
        }

        //--------------------------------------------------------------------------------
        public override CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(CTabbedDialogBaseView Parent, CPolygonSet _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenPolygon_MainTab(Parent, this, _PolygonSet);
        }

        public override void AddBearbeitenTabs(
                    CHerstellerDocCache  HerstellerDocCache,
                    CTabbedDialogBaseView         Parent,
                    CPolygonSet                _PolygonSet,
                    List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab> Array)
        {
            base.AddBearbeitenTabs(HerstellerDocCache, Parent, _PolygonSet, Array);
            Array.Add(new CTabHeaderCtrlItem_BearbeitenPolygon_AbzugVon(Parent, this, _PolygonSet));
        }

        public override CMehrfachesBearbeitenBase GetMehrfachesBearbeiten()
        {
            return new CMehrfachesBearbeiten_Polygon(this);
        }

        public override IEnumerable<XMLElementBaseHerstellerMaterial> GetVerfuegbareElemente(XMLElementHerstellerItem Hersteller)
        {
            return Hersteller.m_FlaechenArray.GetList();
        }
    }
}
