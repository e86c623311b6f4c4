/*
 * Holds a drawing's graphic objects in five public lists (vertices, edges, polygons, text objects
 * and dimensions) and updates the references between them when objects are moved, merged, copied,
 * renamed or removed. Edges refer to vertices, polygons refer to edges and to other polygons
 * through their Abzugsflaechen lists, and each dimension refers to one edge, so removal cascades:
 * dropping a vertex drops its edges and polygons, and dropping an edge drops its polygons and
 * dimensions. GetAll flattens the lists in a fixed order for selection handling. Near the end,
 * methods prepare a set for drawing by discarding content or by adding colored input lines with
 * labels.
 */
using ObbeNex;
using ObbeNex.Base;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
    public class CPolygonSet : CBaseGrafikObject
    {
        /// <summary>
        /// Edges, polygons and dimensions hold references to these objects, so removing a vertex
        /// from this list alone leaves them pointing at a vertex the set no longer lists;
        /// Remove(CVertex) and KanteVonPolygonenUndKreissegmentenEntfernen do the cascading.
        /// </summary>
        public List<CVertex> Vertices = new List<CVertex>();
        public List<CEdge> Edges = new List<CEdge>();
        public List<CPolygon> Polygone = new List<CPolygon>();
        public List<CTextObject> TextObjects = new List<CTextObject>();
        /// <summary>
        /// Each dimension points at one edge through m_Edge, and that edge need not be in Edges;
        /// Offset treats the two cases differently.
        /// </summary>
        public List<CBemassung> Bemassung = new List<CBemassung>();
        public int MindestIndexVertex;

        /// <summary>
        /// Shifts every vertex by (x, y, z) and every text object by (x, y) only; z defaults to 0
        /// so 2D callers can omit it.
        /// </summary>
        public void Offset(double x, double y, double z = 0)
        {
            foreach (var v in Vertices)
            {
                v.Offset(x, y, z);
            }
            foreach (var v in this.TextObjects)
            {
                v.Offset(x, y);
            }
            foreach (var v in this.Bemassung)
            {
                // A dimension whose edge is in Edges is skipped here; for any other dimension the
                // endpoints p1 and p2 of its edge are shifted by (x, y, z) directly.
                if (this.Edges.IndexOf(v.m_Edge) < 0)
                {
                    v.m_Edge.p1.Offset(x, y ,z);
                    v.m_Edge.p2.Offset(x, y ,z);
                }
            }
        }
        /// <summary>
        /// Appends the other set's objects by reference, so afterwards both sets share the same
        /// instances and a change made through one is seen in the other. Other keeps its own lists,
        /// a null Other is ignored, and names are not adjusted; SetzeNeuenNamen does that.
        /// </summary>
        public void Add(CPolygonSet Other)
        {
            if (Other == null)
            {
                return;
            }
            this.Vertices.AddRange(Other.Vertices);
            this.Edges.AddRange(Other.Edges);
            this.Polygone.AddRange(Other.Polygone);
            this.TextObjects.AddRange(Other.TextObjects);
            this.Bemassung.AddRange(Other.Bemassung);
        }
        /// <summary>
        /// Computes the axis-aligned bounding box of all vertices: the first vertex seeds both
        /// minimum and maximum, and later ones widen them. Example: vertices (1,5,0) and (-2,3,4)
        /// give minimum (-2,3,0) and maximum (1,5,4). With no vertices all six outputs stay 0.
        /// </summary>
        public void GetVertexAusdehnung(
                    out double MinX,
                    out double MinY,
                    out double MinZ,
                    out double MaxX,
                    out double MaxY,
                    out double MaxZ)
        {
            MinX = MaxX = 0;
            MinY = MaxY = 0;
            MinZ = MaxZ = 0;
            for (int i = 0; i < this.Vertices.Count; i++)
            {
                var v = this.Vertices[i];
                if (i == 0)
                {
                    MinX = MaxX = v.x;
                    MinY = MaxY = v.y;
                    MinZ = MaxZ = v.z;
                }
                else
                {
                    MinX = Math.Min(MinX, v.x);
                    MaxX = Math.Max(MaxX, v.x);

                    MinY = Math.Min(MinY, v.y);
                    MaxY = Math.Max(MaxY, v.y);

                    MinZ = Math.Min(MinZ, v.z);
                    MaxZ = Math.Max(MaxZ, v.z);
                }
            }
        }

        /// <summary>
        /// Writes the extents straight into the x, y and z fields of the caller's Min and Max
        /// objects, so both must be non-null and their previous coordinates are overwritten.
        /// </summary>
        public void GetVertexAusdehnung(
                    CVertex Min,
                    CVertex Max)
        {
            GetVertexAusdehnung(
                    out Min.x,
                    out Min.y,
                    out Min.z,
                    out Max.x,
                    out Max.y,
                    out Max.z);
        }
        /// <summary>
        /// 2D variant: the z extents are computed into locals and discarded.
        /// </summary>
        public void GetVertexAusdehnung(
                    out double MinX,
                    out double MinY,
                    out double MaxX,
                    out double MaxY)
        {
            double x2Min = 0;
            double x2Max = 0;
            GetVertexAusdehnung(
                    out MinX,
                    out MinY,
                   out x2Min,
                    out MaxX,
                    out MaxY,
                    out x2Max);
        }
        /// <summary>
        /// Appends every polygon of this set whose Abzugsflaechen list contains pOtherPolygon by
        /// reference to the caller's list without clearing it first; a polygon that lists it twice
        /// is added twice.
        /// </summary>
        public void GetAbzugsflaechen(CPolygon pOtherPolygon, List<CPolygon> Abzugsflaechen)
        {
            foreach(var pPolygon in this.Polygone)
            {
                foreach(var Haus in pPolygon.Abzugsflaechen)
                {
                    if (Haus == pOtherPolygon)
                    {
                        Abzugsflaechen.Add(pPolygon);
                    }
                }
            }
        }
        public CPolygonSet CreateCopy()
        {
            // Ein Kopie der PolygonSet erstellen
            CPolygonSet pNewPolygonSet = new CPolygonSet();
            // Copies are made kind by kind through each object's CreateCopy(source, target),
            // vertices first and polygons last. Polygons are copied without their Abzugsflaechen
            // because those link polygon to polygon and can only be wired once every polygon copy
            // exists.
            foreach (var v in this.Vertices)
            {
                v.CreateCopy(this, pNewPolygonSet);
            }
            foreach (var v in this.TextObjects)
            {
                v.CreateCopy(this, pNewPolygonSet);
            }
            foreach (var v in this.Edges)
            {
                v.CreateCopy(this, pNewPolygonSet);
            }
            foreach (var v in this.Bemassung)
            {
                v.CreateCopy(this, pNewPolygonSet);
            }

            foreach (var v in this.Polygone)
            {
                v.CreateCopy_OhneAbzugsflaechen(this, pNewPolygonSet);
            }

            // Abzugsflächen im Polygon wiederherstellen
            for (int i = 0; i < this.Polygone.Count; i++)
            {
                var pSrcPolygon = this.Polygone[i];
                // Pairs source and copy by position, which relies on CreateCopy_OhneAbzugsflaechen
                // appending exactly one polygon per source polygon, in the same order.
                var pDstPolygon = pNewPolygonSet.Polygone[i];

                foreach (var pHaus in pSrcPolygon.Abzugsflaechen)
                {
                    // The referenced polygon is mapped to its copy by its index in this set; a
                    // reference to a polygon outside this set gives -1 and is left out of the
                    // copy.
                    int Index = this.Polygone.IndexOf(pHaus);
                    if (Index >= 0 && Index < pNewPolygonSet.Polygone.Count)
                    {
                        pDstPolygon.Abzugsflaechen.Add(pNewPolygonSet.Polygone[Index]);
                    }
                }
            }
            return pNewPolygonSet;
        }

        /// <summary>
        /// Two dimensions count as duplicates when their edges compare equal in 2D through
        /// IstGleich2D with tolerance 0.1; their texts are not compared.
        /// </summary>
        public static bool IstDoppelteBemassung(CBemassung b1, CBemassung b2)
        {
            if (b1.m_Edge.IstGleich2D(b2.m_Edge, 0.1))
                return true;
            
            return false;
        }
        /// <summary>
        /// Dopppelte Bemassungen löschen, bzw. zusammfassen.
        /// </summary>
        public void RemoveDoppelteBemassung()
        {
            // Keeps the first entry of each group of duplicates and merges the others' ZusatzText
            // into it. j runs from the end down to i + 1, so RemoveAt only shifts entries that
            // were already checked. Example: entries 0, 1 and 2 are all duplicates with texts A, B
            // and C; j = 2 gives "A / C", j = 1 gives "A / C / B", and only entry 0 remains.
            for (int i = 0; i < this.Bemassung.Count; i++)
            {
                var bem1 = this.Bemassung[i];
                for (int j = this.Bemassung.Count - 1; j > i; j--)
                {
                    var bem2 = this.Bemassung[j];
                    if (IstDoppelteBemassung(bem1, bem2))
                    {
                        if (String.IsNullOrEmpty(bem2.ZusatzText) == false)
                        {
                            // The separator is added only when both texts are non-empty, so an
                            // empty first text simply takes over the other text.
                            if (String.IsNullOrEmpty(bem1.ZusatzText) == false)
                            {
                                bem1.ZusatzText += " / ";
                            }
                            bem1.ZusatzText += bem2.ZusatzText;
                        }
                        this.Bemassung.RemoveAt(j);
                    }
                }
            }
        }
        /// <summary>
        /// Runs SetInnenAussenEckPolygon on every polygon even after one fails, and returns false
        /// if any of them returned false; an empty set gives true.
        /// </summary>
        public bool SetInnenAussenEckPolygon()
        {
            bool bRet = true;
            foreach(var polygon in this.Polygone)
            {
                if (polygon.SetInnenAussenEckPolygon() == false)
                {
                    bRet = false;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Decides only from whether p's own Abzugsflaechen list is non-empty; whether p belongs to
        /// this set is not checked.
        /// </summary>
        public bool IstEineAbzugsflache(CPolygon p)
        {
            if (p.Abzugsflaechen.Count > 0)
            {
                return true;
            }
            return false;

        }
        public void RemoveBemassung(CEdge pEdge)
        {
            // Walks backwards so RemoveAt does not skip the entry that moves into the freed slot,
            // and removes every dimension whose edge is pEdge by reference.
            for (int i = this.Bemassung.Count - 1; i >= 0; i--)
            {
                if (this.Bemassung[i].m_Edge == pEdge)
                {
                    this.Bemassung.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Reference check over all vertices of all edges; unlike EnthaeltVertex, no coordinate
        /// tolerance applies.
        /// </summary>
        private static bool GibtReferenz(List<CEdge> Edges, CVertex pVertex)
        {
            foreach (var pEdge in Edges)
            {
                foreach (var v in pEdge.Vertices)
                {
                    if (v == pVertex)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first edge whose vertex at position Index is pVertex by reference; position
        /// 0 is the start and 1 the end. Edges with too few vertices for Index are skipped, and
        /// null is returned when nothing matches.
        /// </summary>
        private static CEdge FindEdge(List<CEdge> Edges ,int Index , CVertex pVertex)
        {
            foreach (var pEdge in Edges)
            {
                if (Index >= 0 && Index < pEdge.Vertices.Length)
                {
                    if (pEdge.Vertices[Index] == pVertex)
                    {
                        return pEdge;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Compares coordinates with tolerance 0.0001, so a distinct vertex object at the same
        /// place also matches.
        /// </summary>
        private static bool EnthaeltVertex(IEnumerable<CVertex> Vertices, CVertex pVertex)
        {
            foreach (var v in Vertices)
            {
                if (v.IstGleich(pVertex, 0.0001))
                {
                    return true;
                }
            }
            return false;
        }
        private static void GetEdgesZuVertex(List<CEdge> Edges, CVertex pVertex, List<CEdge> EdgesZuVertex)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                var pEdge = Edges[i];
                if (EnthaeltVertex(pEdge.Vertices, pVertex))
                {
                    EdgesZuVertex.Add(pEdge);
                }
            }
        }
        /// <summary>
        /// Counts the edges touching the vertex by coordinates, using a throwaway list.
        /// </summary>
        private static int GetEdgesCountZuVertex(List<CEdge> Edges, CVertex pVertex)
        {
            List<CEdge> EdgesZuVertex = new List<CEdge>();
            GetEdgesZuVertex(Edges, pVertex, EdgesZuVertex);
            return EdgesZuVertex.Count;
        }
        /// <summary>
        /// Removes an edge from the dimensions, from every polygon that contains it and from the
        /// set, then drops its end vertices if no remaining edge uses them. Inside a polygon the
        /// gap is bridged: the edge ending at v1 is redirected to the start of the edge beginning
        /// at v2. Example: for polygon A-B, B-C, C-A, removing B-C makes pLast A-B and pFirst C-A.
        /// A-B becomes A-C, and B, now unreferenced, is removed from Vertices.
        /// </summary>
        public void KanteVonPolygonenUndKreissegmentenEntfernen(CEdge pEdge)
        {
            var v1 = pEdge.Vertices[0];
            var v2 = pEdge.Vertices[1];

            this.RemoveBemassung(pEdge);
            for (int i = 0; i < Polygone.Count; i++)
            {
                int Index;
                var pPolygon = Polygone[i];
                
                // Die Edge aktuell löschen
                Index = pPolygon.Edges.IndexOf(pEdge);
                if (Index >= 0)
                {
                    pPolygon.Edges.RemoveAt(Index);

                    // An edge that starts and ends at the same vertex needs no bridging; the
                    // vertex is only expected to keep exactly two edges in the polygon.
                    if (v1 == v2)
                    {
                        CObject.ASSERT(GetEdgesCountZuVertex(pPolygon.Edges, v1) == 2);
                    }
                    else
                    {
                        var pLast  = FindEdge(pPolygon.Edges, 1, v1);
                        var pFirst = FindEdge(pPolygon.Edges, 0, v2);
                        CObject.ASSERT(pLast != null);
                        CObject.ASSERT(pFirst != null);

                        if (pFirst != null && pLast != null)
                        {
                            // This changes the edge object itself, so every list holding that edge
                            // object sees the new end point.
                            pLast.Vertices[1] = pFirst.Vertices[0];
                        }
                    }
                }
            }
            // Und die Kante löschen
            int Index2 = Edges.IndexOf(pEdge);
            // pEdge must be in Edges: if IndexOf returns -1, RemoveAt throws
            // ArgumentOutOfRangeException. The same holds for v1 and v2 in Vertices below.
            Edges.RemoveAt(Index2);

            // Und die Punkte, wenn möglich löschen.
            if (GibtReferenz(Edges, v1) == false)
            {
                Index2 = Vertices.IndexOf(v1);
                Vertices.RemoveAt(Index2);
            }
            // The v2 != v1 test keeps an edge that starts and ends at the same vertex from
            // removing that vertex twice.
            if (v2 != v1 && GibtReferenz(Edges, v2) == false)
            {
                Index2 = Vertices.IndexOf(v2);
                Vertices.RemoveAt(Index2);
            }
        }
        /// <summary>
        /// Tests the vertex's x and y against each polygon with PointInObject and tolerance 0.1; z
        /// is ignored, and the first hit ends the search.
        /// </summary>
        public bool EinPolygonEnthaelt(CVertex v)
        {
            foreach (var pPolygon in Polygone)
            {
                if (pPolygon.PointInObject(v.x, v.y, 0.1 , this))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns every polygon that contains pEdge by reference, in list order; the list is empty
        /// when none does.
        /// </summary>
        public List<CPolygon> FindPolygone(CEdge pEdge)
        {
            var ret = new List<CPolygon>();
            foreach (var pPolygon in Polygone)
            {
                if (pPolygon.Edges.IndexOf(pEdge) >= 0)
                {
                    ret.Add(pPolygon);
                }
            }
            return ret;
        }
        /// <summary>
        /// Same test as FindPolygone, but returns only the first match, or null.
        /// </summary>
        public CPolygon FindOnePolygon(CEdge pEdge)
        {
            foreach (var pPolygon in Polygone)
            {
                if (pPolygon.Edges.IndexOf(pEdge) >= 0)
                {
                    return pPolygon;
                }
            }
            return null;
        }

        /// <summary>
        /// Löschen des Polygon-Sets
        /// </summary>
        public void ClearAll()
        {
            // Resets the base-class properties and empties all five lists; the objects themselves
            // are only dropped from the lists, so other sets sharing them after Add still hold
            // them.
            ClearEigenschaften();
            this.TextObjects.Clear();
            this.Vertices.Clear();
            this.Bemassung.Clear();
            this.Edges.Clear();
            this.Polygone.Clear();
        }

        /// <summary>
        /// Alle Grafikobjekte des ELSANIAObjects
        /// </summary>
        /// <returns></returns>
        public List<CBaseGrafikObject> GetAll()
        {
            // Builds a new list on each call, in the order text, vertices, dimensions, edges,
            // polygons; GetSelected, GetSelItemsAsStringList and DeselectAll all go through it.
            List<CBaseGrafikObject> ret = new List<CBaseGrafikObject>();
            ret.AddRange(this.TextObjects);
            ret.AddRange(this.Vertices);
            ret.AddRange(this.Bemassung);
            ret.AddRange(this.Edges);
            ret.AddRange(this.Polygone);
            return ret;
        }
        /// <summary>
        /// Namen aller selektierten Objekte
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelItemsAsStringList()
        {
            List<string> ret = new List<string>();
            // Names come in GetAll order, and duplicate names are kept.
            foreach (var v in GetSelected())
            {
                ret.Add(v.Name);
            }
            return ret;
        }

        /// <summary>
        /// Alle selektierten Objekte
        /// </summary>
        /// <returns></returns>
        public List<CBaseGrafikObject> GetSelected()
        {
            List<CBaseGrafikObject> ret = new List<CBaseGrafikObject>();
            foreach (var x in GetAll())
            {
                if (x.m_bSelected)
                {
                    ret.Add(x);
                }
            }
            return ret;
        }
        /// <summary>
        /// Alle Selektierungen aufheben.
        /// </summary>
        public void DeselectAll()
        {
            foreach (var v in GetAll())
            {
                v.m_bSelected = false;
            }
        }
        
        /// <summary>
        /// Turns the set into plain line art. Dimensions and polygons are removed from the lists,
        /// not hidden, so they cannot be drawn again afterwards. Every edge takes the given color
        /// and all selection is cleared, while vertices and text objects stay.
        /// </summary>
        public void PrepareDrawOnlyLines(Xamarin.Forms.Color clr)
        {
            // Bemassung - nicht anzeigen
            this.Bemassung.Clear();

            // Polygone - nicht anzeigen
            this.Polygone.Clear();

            // Und die Linien in der gewünschten Farbe anzeigen.
            foreach (var e in this.Edges)
            {
                e._ForegroundColor = clr;
            }
            DeselectAll();

        }
        public void PrepareDrawAsGray()
        {
            PrepareDrawOnlyLines(Color.LightGray);
        }
        /// <summary>
        /// Renames the objects of NewPolygonSet, not of this set, so their names do not clash with
        /// this set's objects of the same kind. The prefix is P for vertices, L for edges, F for
        /// polygons, T for texts and B for dimensions, each followed by a number.
        /// </summary>
        public void SetzeNeuenNamen(CPolygonSet NewPolygonSet)
        {
            SetzeNeuenNamen(NewPolygonSet.Vertices , this.Vertices , "P");
            SetzeNeuenNamen(NewPolygonSet.Edges , this.Edges , "L");
            SetzeNeuenNamen(NewPolygonSet.Polygone, this.Polygone , "F");
            SetzeNeuenNamen(NewPolygonSet.TextObjects, this.TextObjects, "T");
            SetzeNeuenNamen(NewPolygonSet.Bemassung, this.Bemassung, "B");
        }
        /// <summary>
        /// Exact name match through CompareTo, using a linear scan.
        /// </summary>
        private bool HabeNamen<T>(string Name, List<T> OldObjects) where T: CBaseGrafikObject
        {
            foreach (var v in OldObjects)
            {
                if (v.Name.CompareTo(Name) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        private void SetzeNeuenNamen<T>(int Index, CBaseGrafikObject NewObject, List<T> OldObjects ,string Text)  where T :CBaseGrafikObject
        {
            // Tries increasing numbers until a free name is found, with at most 10000 attempts; if
            // all are taken, the last name tried stays. Example: with OldObjects named P1, P2 and
            // P3 and Index 0, the first try is P4, and if P4 is taken, P5 follows.
            for (int i = 0; i < 10000; i++)
            {
                NewObject.Name = String.Format("{0}{1}", Text ,Index + i + OldObjects.Count + 1);
                if (HabeNamen(NewObject.Name, OldObjects) == false)
                {
                    return;
                }
            }
        }
        private void SetzeNeuenNamen<T>(
            List<T> NewObjects , 
            List<T> OldObjects ,
            string Text)  where T :CBaseGrafikObject
        {
            // Names in use: this set's objects plus each new object as soon as it is named, so
            // later new objects skip names already given out in this pass.
            var Belegt = new List<T>(OldObjects);
            for (int i = 0; i < NewObjects.Count; i++)
            {
                var v = NewObjects[i];
                // Belegt grows by one per named object, so the first number tried stays i + OldObjects.Count + 1.
                SetzeNeuenNamen<T>(i + OldObjects.Count - Belegt.Count, v, Belegt , Text);
                Belegt.Add(v);
            }
        }
        /// <summary>
        /// Adds one edge from v1 to v2, with a text label at its center, styled by its position Cur
        /// relative to LinienIndex. Equal takes the selection color and lower takes the foreground
        /// color; higher takes green when bIsAutomaticEingabe is set and gray otherwise. v1 and v2
        /// are not added to Vertices.
        /// </summary>
        public void AddGrundrissEingabe(
            int Cur , 
            int LinienIndex , 
            CVertex v1 , 
            CVertex v2, 
            bool bIsAutomaticEingabe ,
            double GemesseneLaenge ,
            int MinLinienDicke)
        {
            CEdge e = new CEdge(v1 , v2);
            if (Cur == LinienIndex)
            {
                e._ForegroundColor = CBaseGrafikObject.m_SelectedColor;
            }
            else if (Cur < LinienIndex)
            {
                e._ForegroundColor = MFColors.m_ColorForeground;
            }
            else if (bIsAutomaticEingabe)
            {
                e._ForegroundColor = MFColors.m_GetGreenColor;
            }
            else
            {
                e._ForegroundColor = Color.Gray;
            }

            // Lines up to and including LinienIndex get thickness 3; after that, MinLinienDicke
            // acts as a lower bound for every line.
            if (Cur <= LinienIndex)
            {
                e.Liniendicke = 3;
            }
            String t;
            if (bIsAutomaticEingabe)
            {
                t = "auto";
            }
            else
            {
                // Example: Cur 2 with GemesseneLaenge 3.5 gives "L3 = 3.5", while a length of 0 or
                // less gives just "L3".
                t = String.Format("L{0}{1}", Cur + 1 , GemesseneLaenge > 0 ? String.Format(" = {0}", GemesseneLaenge) : "");
            }
            e.Liniendicke = Math.Max(MinLinienDicke, e.Liniendicke);

            this.Edges.Add(e);

            double x, y;
            e.GetCenter(out x, out y);
            var text = new CTextObject(x, y, t);
            text._ForegroundColor = e._ForegroundColor;
            // The label takes the edge's color and the rotation that CBemassung computes for the
            // edge.
            text.m_WinkelInRadian = CBemassung.GetTextWinkelInRadian(e);
            this.TextObjects.Add(text);
        }

        /// <summary>
        /// True if any edge reports the vertex through GehoertZuEdge or holds it as p1 or p2 by
        /// reference.
        /// </summary>
        public bool GehoertZuEdge(CVertex v)
        {
            foreach (var e in Edges)
            {
                if (e.GehoertZuEdge(v))
                {
                    return true;
                }
                if (e.p1 == v)
                {
                    return true;
                }
                if (e.p2 == v)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects only edges for which e.GehoertZuEdge(v) holds, without the p1/p2 reference
        /// tests of the bool overload, and appends without clearing the list.
        /// </summary>
        public void GehoertZuEdge(CVertex v , List<CEdge> GehoertZu)
        {
            foreach (var e in Edges)
            {
                if (e.GehoertZuEdge(v))
                {
                    GehoertZu.Add(e);
                }
            }
        }
        public bool GehoertZuPolygon(CEdge e)
        {
            foreach (var p in Polygone)
            {
                if (p.GehoertZuPolygon(e))
                {
                    return true;
                }
            }
            return false;
        }
        public bool GehoertZuPolygon(CVertex v)
        {
            foreach (var p in Polygone)
            {
                if (p.GehoertZuPolygon(v))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends matching polygons without clearing the caller's list.
        /// </summary>
        public void GehoertZuPolygon(CVertex v , List<CPolygon> GehoertZu)
        {
            foreach (var p in Polygone)
            {
                if (p.GehoertZuPolygon(v))
                    GehoertZu.Add(p);
            }
        }
        public void GehoertZuPolygon(CEdge e, List<CPolygon> GehoertZu)
        {
            foreach (var p in Polygone)
            {
                if (p.GehoertZuPolygon(e))
                {
                    GehoertZu.Add(p);
                }
            }
        }
        public void Remove(CTextObject o)
        {
            TextObjects.Remove(o);
        }
        public void Remove(CBemassung o)
        {
            Bemassung.Remove(o);
        }
        public void Remove(CPolygon o)
        {
            Polygone.Remove(o);
        }
        /// <summary>
        /// Removing a vertex cascades: every edge it belongs to goes through Remove(CEdge), which
        /// also drops that edge's polygons and dimensions, and any polygon still holding the vertex
        /// is dropped afterwards. Both loops run backwards because the removals shrink the lists
        /// being walked.
        /// </summary>
        public void Remove(CVertex o)
        {
            Vertices.Remove(o);

            // Alle Kanten und Polygone mit diesem Punkt entfernen
            for (int i = Edges.Count - 1; i >= 0; i--)
            {
                var e = Edges[i];
                if (e.GehoertZuEdge(o))
                {
                    Remove(e);
                }
            }
            for (int i = Polygone.Count - 1; i >= 0; i--)
            {
                var p = Polygone[i];
                if (p.GehoertZuPolygon(o))
                {
                    Remove(p);
                }
            }
        }
        /// <summary>
        /// Drops every polygon that contains the edge and every dimension measuring it; the edge's
        /// vertices stay in Vertices.
        /// </summary>
        public void Remove(CEdge o)
        {
            Edges.Remove(o);

            // Alle Polygone aus der Liste entfernen
            for (int i = this.Polygone.Count - 1; i >= 0; i--)
            {
                var p = Polygone[i];
                if (p.GehoertZuPolygon(o))
                {
                    Remove(p);
                }
            }
            for (int i = Bemassung.Count - 1; i >= 0; i--)
            {
                var b = Bemassung[i];
                if (b.m_Edge == o)
                {
                    Remove(b);
                }
            }
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching overload; an object of any other type
        /// only triggers the assertion.
        /// </summary>
        public void Remove(CBaseGrafikObject o)
        {
            if (o is CTextObject)
            {
                Remove(o as CTextObject);
                return;
            }

            if (o is CBemassung)
            {
                Remove(o as CBemassung);
                return;
            }
            if (o is CVertex)
            {
                Remove(o as CVertex);
                return;
            }

            if (o is CEdge)
            {
                Remove(o as CEdge);
                return;
            }
            if (o is CPolygon)
            {
                Remove(o as CPolygon);
                return;
            }
            CObject.ASSERT(false);
        }
    }
}
