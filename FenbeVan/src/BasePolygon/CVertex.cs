/*
 * Represents a point in a polygon set with x, y and z, and combines vector math for geometry code
 * with its role as an editable graphic object. Offset, Add, Mul and Normiere change the vertex in
 * place, while Minus, KreuzProdukt and DrehePunkt2D return new vertices. Copies take the base
 * properties and the corner type through CopyEigenschaftenFrom before the coordinates.
 * CreateCopy(Src, Dest) also adds the copy to Dest's vertex list. AddInfo lists the point's
 * coordinates and, when exactly two edges of the parent set meet at it, the angle between them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using FenbeVan.XMLElement;

namespace FenbeVan.BasePolygon
{
    public class CVertex : CBaseGrafikObject_XY
    {
        public double z;        // Koordinaten in mm
        public int m_DrawX;
        public int m_DrawY;
        public int Grad;
        public bool m_bDrawBig;

        public CVertex()
            : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Corner type, which starts as undefined and is carried over by CopyEigenschaftenFrom.
        /// </summary>
        public T_EckTyp Inneneck = T_EckTyp.UNDEF;

        /// <summary>
        /// Copies the base properties first, then the coordinates; m_DrawX, m_DrawY, Grad and
        /// m_bDrawBig are not copied and keep their defaults.
        /// </summary>
        public CVertex(CVertex Other)
        {
            CopyEigenschaftenFrom(Other);
            CopyKoordinaten(Other);
        }

        public CVertex(double _x, double _y, double _z = 0.0)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public void CopyKoordinaten(CVertex Other)
        {
            x = Other.x;
            y = Other.y;
            z = Other.z;
        }

        public void CopyKoordinaten(double _x, double _y, double _z = 0.0)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public override void CopyEigenschaftenFrom(CBaseGrafikObject _Other)
        {
            base.CopyEigenschaftenFrom(_Other);

            // The corner type is copied only when the source is also a vertex; other graphic
            // objects pass on just the base properties.
            if (_Other is CVertex)
            {
                CVertex Other = (CVertex)_Other;
                Inneneck = Other.Inneneck;
            }
        }

        public void Offset(double xIncr, double yIncr, double zIncr = 0.0)
        {
            x += xIncr;
            y += yIncr;
            z += zIncr;
        }

        public void Add(CVertex Other)
        {
            Offset(Other.x, Other.y, Other.z);
        }

        public void AddRichtungsVektor(double Faktor, CVertex other)
        {
            x += Faktor * other.x;
            y += Faktor * other.y;
            z += Faktor * other.z;
        }

        /// <summary>
        /// Only x and y change; z keeps its value because a 2D vector has no z part.
        /// </summary>
        public void AddRichtungsVektor(double Faktor, CVector2D other)
        {
            x += Faktor * other.x;
            y += Faktor * other.y;
        }

        public void Mul(double l)
        {
            x *= l;
            y *= l;
            z *= l;
        }

        public double GetLaenge(CVertex pVertex)
        {
            var dLaenge = Math.Sqrt(Math.Pow(pVertex.x - x, 2) + Math.Pow(pVertex.y - y, 2) + Math.Pow(pVertex.z - z, 2));

            return (dLaenge);
        }

        public double GetLaenge2D(CVertex pVertex)
        {
            var dLaenge = Math.Sqrt(Math.Pow(pVertex.x - x, 2) + Math.Pow(pVertex.y - y, 2));

            return (dLaenge);
        }

        public double GetLaenge()
        {
            var dLaenge = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2) + Math.Pow(z, 2));

            return (dLaenge);
        }

        public double GetLaenge2D()
        {
            var dLaenge = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));

            return (dLaenge);
        }

        /// <summary>
        /// Scales to unit length in 3D. A near-zero vector, with length under 1e-5, is left
        /// unchanged so that no division by zero happens.
        /// </summary>
        public void Normiere()
        {
            double dLaenge = GetLaenge();

            if (Math.Abs(dLaenge) < 1e-5)
                return;

            x /= dLaenge;
            y /= dLaenge;
            z /= dLaenge;
        }

        /// <summary>
        /// Returns a point at distance l from A, in the direction from A to B turned by w radians
        /// with the standard rotation matrix; z stays 0. Example: A=(0,0), B=(10,0), l=5 and w=π/2
        /// give (0,5). When A and B nearly coincide, the result takes A's x and y.
        /// </summary>
        public static CVertex DrehePunkt2D(CVertex A, CVertex B, double l, double w)
        {
            CVertex C = new CVertex();
            double Abstand = A.GetLaenge2D(B);

            if (Math.Abs(Abstand) < 0.0001)
            {
                C.x = A.x;
                C.y = A.y;
            }
            else
            {
                CVertex R = new CVertex();

                R.x = (B.x - A.x) * l / Abstand;
                R.y = (B.y - A.y) * l / Abstand;
                C.x = R.x * Math.Cos(w) - R.y * Math.Sin(w) + A.x;
                C.y = R.x * Math.Sin(w) + R.y * Math.Cos(w) + A.y;
            }

            return C;
        }

        public double SkalarProdukt(CVertex b)
        {
            return (x * b.x + y * b.y + z * b.z);
        }

        public CVertex KreuzProdukt(CVertex v2)
        {
            //ax (bycz − bzcy), ay (bz cx − bxcz), and az (bxcy − bycx).
            //https://de.wikipedia.org/wiki/Kreuzprodukt

            return new CVertex()
            {
                x = y * v2.z - z * v2.y,
                y = z * v2.x - x * v2.z,
                z = x * v2.y - y * v2.x
            };
        }

        /// <summary>
        /// Takes the acos of the dot product divided by both lengths, which gives radians from 0 to
        /// π. It returns false when either vector is near zero, or when the vectors are nearly
        /// parallel or opposite (|cos| near 1). w is an angle only when true is returned.
        /// </summary>
        public bool GetAngle(CVertex other, out double w)
        {
            w = 0;
            double LaengeA = GetLaenge();
            double LaengeB = other.GetLaenge();

            if (LaengeA * LaengeB < 0.001)
                return false;

            w = SkalarProdukt(other);
            w = w / (LaengeA * LaengeB);

            if (Math.Abs(Math.Abs(w) - 1.0) < 0.0001)
                return false;

            w = Math.Acos(w);

            return true;
        }

        /// <summary>
        /// Both failure cases map to 0, so zero-length, parallel and opposite inputs all read as 0
        /// radians.
        /// </summary>
        public double GetAngle(CVertex other)
        {
            double w;

            if (GetAngle(other, out w))
                return w;
            else
                return 0;
        }

        /// <summary>
        /// Compares only x and y, each separately within Abstand, which makes a square tolerance
        /// box rather than a circle.
        /// </summary>
        public bool IstGleich2D(CVertex pVertex, double Abstand = 1e-5)
        {
            return
                Math.Abs(x - pVertex.x) <= Abstand &&
                Math.Abs(y - pVertex.y) <= Abstand;
        }

        public bool IstGleich(CVector2D pPoint, double Abstand = 1e-5)
        {
            return
                Math.Abs(x - pPoint.x) <= Abstand &&
                Math.Abs(y - pPoint.y) <= Abstand;
        }

        public bool IstGleich(CVertex pVertex, double Abstand = 1e-5)
        {
            // The same reference always counts as equal, and null never does.
            if (pVertex == this)
                return true;

            if (pVertex == null)
                return false;

            return
                Math.Abs(x - pVertex.x) <= Abstand &&
                Math.Abs(y - pVertex.y) <= Abstand &&
                Math.Abs(z - pVertex.z) <= Abstand
                ;
        }

        public CVertex CreateCopy()
        {
            return new CVertex(this);
        }

        public CVertex CreateCopy(CPolygonSet Src, CPolygonSet Dest)
        {
            CVertex pCopy = CreateCopy();
            Dest.Vertices.Add(pCopy);

            return pCopy;
        }

        public override bool PointInObject(double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            // QuadratAbstand is a squared radius, so no square root is needed: a click at (3,4)
            // hits a vertex at (0,0) when QuadratAbstand is at least 25.
            return Math.Pow(xKoord - x, 2) + Math.Pow(yKoord - y, 2) <= QuadratAbstand;
        }

        /// <summary>
        /// Returns this minus b as a new vertex, and leaves this unchanged.
        /// </summary>
        public CVertex Minus(CVertex b)
        {
            CVertex c = new CVertex(this);
            c.AddRichtungsVektor(-1, b);
            return c;
        }

        public CVertex Minus(CVector2D b)
        {
            CVertex c = new CVertex(this);
            c.AddRichtungsVektor(-1, b);
            return c;
        }

        public static void AddNameUndKoord(StringBuilder sb, string Name, double x, double y)
        {
            sb.AppendText($"{Name} = ({x:0.00}, {y:0.00})", "\n");
        }

        public override void AddInfo(StringBuilder sb, CPolygonSet Parent)
        {
            base.AddInfo(sb, Parent);

            AddNameUndKoord(sb, "Koord", x, y);
            List<CEdge> Array = new List<CEdge>();

            // Collects every edge of the parent set that uses this vertex object as an endpoint;
            // the match is by reference, not by coordinates.
            foreach (var pEdge in Parent.Edges)
            {
                if (pEdge.p1 == this || pEdge.p2 == this)
                    Array.Add(pEdge);
            }

            // An angle is written only for exactly two edges, and only when the returned vector is
            // not null. It is converted from radians to degrees, so π/2 prints as 90.00°.
            if (Array.Count == 2)
            {
                CVertex Vector;
                double Angle = Array[0].GetAngle(Array[1], out Vector);
                if (Vector != null)
                {
                    Angle *= 180.0 / Math.PI;
                    sb.AppendFormat(" ({0:0.00}°)", Angle);
                }
            }
        }

        public override CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(ObbeNex.Pages.CTabbedDialogBaseView Parent, CPolygonSet _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenVertex_MainTab(Parent, this, _PolygonSet);
        }

        public override IEnumerable<XMLElementBaseHerstellerMaterial> GetVerfuegbareElemente(XMLElementHerstellerItem Hersteller)
        {
            return Hersteller.m_PunktArray.GetList();
        }

        /// <summary>
        /// Skips null and any vertex that List.IndexOf already finds, so repeated calls add each
        /// vertex once.
        /// </summary>
        public static void AddVertexIfNotExist(List<CVertex> Vertices, CVertex v)
        {
            if (v == null)
                return;

            int Index = Vertices.IndexOf(v);

            if (Index < 0)
                Vertices.Add(v);
        }

        public override void AddVertices(List<CVertex> Vertices)
        {
            AddVertexIfNotExist(Vertices, this);
        }

        /// <summary>
        /// Names count from 1: with 3 points already present, the new one is P4.
        /// </summary>
        public static string FormatNewName(int ArrayCount)
        {
            return $"P{ArrayCount + 1}";
        }

        public override CMehrfachesBearbeitenBase GetMehrfachesBearbeiten()
        {
            return new CMehrfachesBearbeiten_Vertex(this);
        }
    }
}
