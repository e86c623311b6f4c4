/*
 * Measures the rectangle that is aligned with a given edge and encloses a set of vertices. Init
 * takes the extent along the edge and along a cross edge through v1 and vs, which gives Laenge and
 * Breite. Compare and HabeDaten use their product as the area, and GetVertices turns the stored
 * parameters back into corners. Edge and EdgeSenkrecht are built once over the fields v1, v2 and
 * vs, and Init overwrites the coordinates of those same objects. Init must therefore run before
 * GetVertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeVan.BasePolygon
{
    public class CGroesstesUmschliessendeRechteck
    {
        /// <summary>
        /// Shared by all instances; at the default of 1 it leaves the extents unchanged.
        /// </summary>
        static public double ZusatzfaktorGroesstesUmschliessendeRechteck = 1;
        CEdge Edge;
        CEdge EdgeSenkrecht;
        public double MinRSenkrecht;
        public double MaxRSenkrecht;
        public double MinR;
        public double MaxR;
        public double Laenge;
        public double Breite;

        /// <summary>
        /// Keeps the smallest and largest foot-point parameter of all vertices on pEdge. With no
        /// vertices, both parameters stay 0 and the two end points coincide.
        /// </summary>
        private static void GetLaengeLaengsteLinie(CEdge pEdge, List<CVertex> Vertices,
            out double Laenge,
            out double minr, out double maxr)
        {
            var bFirst = true;
            double r;
            minr = maxr = 0;
            //Suche maximale Ausdehnung des Polygons entlang der Linie
            foreach (var v in Vertices)
            {
                pEdge.GetFusspunkt(v, out r);
                if (bFirst)
                {
                    minr = maxr = r;
                }
                else
                {
                    minr = Math.Min(minr, r);
                    maxr = Math.Max(maxr, r);
                }
                bFirst = false;
            }
            //Länge bestimmen
            var p1 = pEdge.GetPointOnEdge(minr);
            var p2 = pEdge.GetPointOnEdge(maxr);
            Laenge = p1.GetLaenge(p2);
        }
        private static void GetLaengeLaengsteLinie(CEdge pEdge, CPolygon pGrundrissPolygon,
            out double Laenge,
            out double minr, out double maxr)
        {
            var Vertices = pGrundrissPolygon.GetVertices();
            GetLaengeLaengsteLinie(pEdge, Vertices, out Laenge, out minr, out maxr);
        }

        public CGroesstesUmschliessendeRechteck()
        {
            Edge = new CEdge(this.v1, this.v2);
            EdgeSenkrecht = new CEdge(this.v1, this.vs);
        }

        public int Compare(CGroesstesUmschliessendeRechteck Other)
        {
            // Orders by area with a tolerance of 0.001, so nearly equal areas compare as equal.
            return ObbeNex.Base.CCompare.Compare(this.Laenge * this.Breite, Other.Laenge * Other.Breite, 0.001);
        }

        public bool HabeDaten()
        {
            return this.Laenge * this.Breite > 0.0001;
        }
        public bool GetVertices(out CVertex V1, out CVertex V2, out CVertex V3, out CVertex V4)
        {
            //Liniendaten mit Eckdaten vergleichen, dann kann man die senkrechten errechnen
            var p1 = new CVertex();
            var p2 = new CVertex();
            var pv1 = new CVertex();
            var pv2 = new CVertex();
            CEdge EdgeASenkrecht = new CEdge(p1, p2);
            CEdge EdgeBSenkrecht = new CEdge(pv1, pv2);
            V1 = new CVertex();
            V2 = new CVertex();
            V3 = new CVertex();
            V4 = new CVertex();
            p1.CopyKoordinaten(Edge.GetPointOnEdge(MinR));
            p2.CopyKoordinaten(Edge.GetPointOnEdge(MaxR));
            pv1.CopyKoordinaten(EdgeSenkrecht.GetPointOnEdge(MinRSenkrecht));
            pv2.CopyKoordinaten(EdgeSenkrecht.GetPointOnEdge(MaxRSenkrecht));

            // s is where the edge line through p1 and p2 meets the cross line through pv1 and pv2;
            // it serves as the origin of the cross offsets. On null, the out vertices stay freshly
            // constructed.
            var s = EdgeASenkrecht.Schnittpunkt(EdgeBSenkrecht, true);
            if (s == null)
                return false;
            // Example: the edge runs from (0,0) along x, the cross edge runs along y, and the
            // vertices span x 2..5 and y -1..3. Then s is (0,0), ver1 is (0,-1) and ver2 is (0,3),
            // so the corners become (2,-1), (5,-1), (5,3) and (2,3).
            CVertex ver1 = new CVertex(pv1.x - s.x, pv1.y - s.y, 0);
            CVertex ver2 = new CVertex(pv2.x - s.x, pv2.y - s.y, 0);
            V1.CopyKoordinaten(p1);
            V1.AddRichtungsVektor(1, ver1);
            V2.CopyKoordinaten(p2);
            V2.AddRichtungsVektor(1, ver1);
            V3.CopyKoordinaten(p2);
            V3.AddRichtungsVektor(1, ver2);
            V4.CopyKoordinaten(p1);
            V4.AddRichtungsVektor(1, ver2);
            return true;
        }

        public CVertex v1 = new CVertex();
        public CVertex v2 = new CVertex();
        public CVertex vs = new CVertex();
        public void Init(CEdge pEdge, CPolygon pGrundrissPolygon)
        {
            var Vertices = pGrundrissPolygon.GetVertices();
            Init(pEdge, Vertices);
        }
        public void Init(CEdge pEdge, List<CVertex> Vertices)
        {
            v1.CopyKoordinaten(pEdge.p1);
            v2.CopyKoordinaten(pEdge.p2);
            // EdgeSenkrecht runs from v1 to this point, which DrehePunkt2D returns for a quarter
            // turn.
            vs.CopyKoordinaten(CVertex.DrehePunkt2D(v1, v2, 10, Math.PI / 2));
            GetLaengeLaengsteLinie(pEdge, Vertices, out Laenge, out MinR, out MaxR);
            GetLaengeLaengsteLinie(EdgeSenkrecht, Vertices, out Breite, out MinRSenkrecht, out MaxRSenkrecht);
            MinR *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            MaxR *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            MinRSenkrecht *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            MaxRSenkrecht *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            Laenge *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            Breite *= ZusatzfaktorGroesstesUmschliessendeRechteck;
            // Only the two spans are rounded. GetVertices builds its corners from the unrounded
            // parameters.
            ObbeNex.CRunden.SicherAufrunden(ref Laenge, 2);
            ObbeNex.CRunden.SicherAufrunden(ref Breite, 2);
        }

    }
}
