using System;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Plane A·x + B·y + C·z + D = 0 through the points p1, p2, p3. n = (A, B, C) is the unit
    /// normal, so GetAbstand gives the signed distance and D of two equal planes can be compared.
    /// </summary>
    public class CPlane
    {
        public CVertex p1 = new CVertex();
        public CVertex p2 = new CVertex();
        public CVertex p3 = new CVertex();

        public CVertex n = new CVertex(0, 0, 1);

        public double A;
        public double B;
        public double C = 1;
        public double D;

        public CPlane()
        {
        }

        /// <summary>
        /// n = (b - a) × (c - a), normalised: (0,0,0), (1,0,0), (1,1,0) gives +z.
        /// </summary>
        public CPlane(CVertex a, CVertex b, CVertex c)
        {
            InitPlane(a, b, c);
        }

        public CPlane(CPlane Other)
        {
            p1 = new CVertex(Other.p1.x, Other.p1.y, Other.p1.z);
            p2 = new CVertex(Other.p2.x, Other.p2.y, Other.p2.z);
            p3 = new CVertex(Other.p3.x, Other.p3.y, Other.p3.z);
            n = new CVertex(Other.n.x, Other.n.y, Other.n.z);
            A = Other.A;
            B = Other.B;
            C = Other.C;
            D = Other.D;
        }

        public CPlane(CPolygon pPolygon)
        {
            InitPlaneFromPolygon(pPolygon);
        }

        /// <summary>
        /// False (and the plane unchanged) when the three points lie on one line.
        /// </summary>
        private bool InitPlane(CVertex a, CVertex b, CVertex c)
        {
            CVertex Normale = b.Minus(a).KreuzProdukt(c.Minus(a));
            double Laenge = Normale.GetLaenge();
            if (Laenge < 1e-12)
                return false;

            p1 = new CVertex(a.x, a.y, a.z);
            p2 = new CVertex(b.x, b.y, b.z);
            p3 = new CVertex(c.x, c.y, c.z);

            n = new CVertex(Normale.x / Laenge, Normale.y / Laenge, Normale.z / Laenge);
            A = n.x;
            B = n.y;
            C = n.z;
            D = -(A * a.x + B * a.y + C * a.z);
            return true;
        }

        /// <summary>
        /// Plane through the polygon's corners: the first corner, the corner farthest from it and
        /// the corner farthest from the line through both, so nearly collinear corners do not tip
        /// the plane. The normal is turned upwards (n.z >= 0), so the angle between n and the z
        /// axis is the pitch of the face. False if the corners span no plane.
        /// </summary>
        public bool InitPlaneFromPolygon(CPolygon pPolygon)
        {
            if (pPolygon == null)
                return false;

            List<CVertex> Vertices = pPolygon.GetVertices();
            if (Vertices.Count < 3)
                return false;

            CVertex a = Vertices[0];
            CVertex b = null;
            double Max = 0;
            foreach (CVertex v in Vertices)
            {
                double l = a.GetLaenge(v);
                if (l > Max)
                {
                    Max = l;
                    b = v;
                }
            }
            if (b == null)
                return false;

            CVertex ab = b.Minus(a);
            CVertex c = null;
            Max = 0;
            foreach (CVertex v in Vertices)
            {
                double f = ab.KreuzProdukt(v.Minus(a)).GetLaenge();
                if (f > Max)
                {
                    Max = f;
                    c = v;
                }
            }
            if (c == null || !InitPlane(a, b, c))
                return false;

            if (n.z < 0)
            {
                n.Mul(-1);
                A = -A;
                B = -B;
                C = -C;
                D = -D;
            }
            return true;
        }

        /// <summary>
        /// Signed distance; positive on the side the normal points to.
        /// </summary>
        public double GetAbstand(CVertex v)
        {
            return A * v.x + B * v.y + C * v.z + D;
        }

        /// <summary>
        /// Intersection with the infinite line through the edge; r is 0 at p1 and 1 at p2. Null
        /// (and r = 0) when the line is parallel to the plane or the edge has no length.
        /// </summary>
        public CVertex GetDurchstosspunkt(CEdge pEdge, out double r)
        {
            r = 0;
            CVertex d = pEdge.GetRichtung(false);
            double Laenge = d.GetLaenge();
            if (Laenge < 1e-12)
                return null;

            double Nenner = n.SkalarProdukt(d);
            if (Math.Abs(Nenner / Laenge) < 1e-9)
                return null;

            r = -GetAbstand(pEdge.p1) / Nenner;
            return pEdge.GetPointOnEdge(r);
        }

        public CVertex GetDurchstosspunkt(CEdge pEdge)
        {
            return GetDurchstosspunkt(pEdge, out double r);
        }

        /// <summary>
        /// Like the other overloads, but with NurAufKante only points between the end points
        /// (0 &lt;= r &lt;= 1) count. The third parameter keeps a call with "out var _" bound to
        /// the "out double" overload.
        /// </summary>
        public bool GetDurchstosspunkt(CEdge pEdge, out CVertex p, bool NurAufKante = false)
        {
            p = GetDurchstosspunkt(pEdge, out double r);
            if (p != null && NurAufKante && (r < -1e-9 || r > 1 + 1e-9))
                p = null;
            return p != null;
        }

        /// <summary>
        /// Two points of the line where both planes meet, one unit apart (p1 - p0 is the unit
        /// direction n × Other.n). False if the planes are parallel.
        /// </summary>
        public bool GetSchnittLinie(CPlane Other, out CVertex p0, out CVertex p1)
        {
            p0 = null;
            p1 = null;

            CVertex u = n.KreuzProdukt(Other.n);
            double Laenge2 = u.SkalarProdukt(u);
            if (Laenge2 < 1e-12)
                return false;

            // Plane i: n_i · x = h_i; a point on both is (h1 (n2 × u) + h2 (u × n1)) / |u|²
            double h1 = -D;
            double h2 = -Other.D;
            CVertex a = Other.n.KreuzProdukt(u);
            CVertex b = u.KreuzProdukt(n);

            p0 = new CVertex((h1 * a.x + h2 * b.x) / Laenge2,
                             (h1 * a.y + h2 * b.y) / Laenge2,
                             (h1 * a.z + h2 * b.z) / Laenge2);

            double Laenge = Math.Sqrt(Laenge2);
            p1 = new CVertex(p0.x + u.x / Laenge, p0.y + u.y / Laenge, p0.z + u.z / Laenge);
            return true;
        }
    }
}
