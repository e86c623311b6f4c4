/*
 * Mutable 2D vector of doubles with dot product, squared length, distance and linear
 * interpolation. Mul and Add change the instance in place, while GetPointOnLine returns a new
 * vector.
 */
using System;
namespace FenbeVan.BasePolygon
{
    public class CVector2D
    {
        public double x;
        public double y;

        public CVector2D(double _x, double _y)
        {
            x = _x;
            y = _y;
        }

        public CVector2D(CVector2D Other)
        {
            x = Other.x;
            y = Other.y;
        }

        public CVector2D()
        {
            x = 0;
            y = 0;
        }

        public double GetSkalarProdukt(CVector2D v2)
        {
            return (x * v2.x + y * v2.y);
        }

        public double GetQuadratLaenge2D()
        {
            return (x * x + y * y);
        }

        public double GetLaenge2D(CVector2D Other)
        {
            return (Math.Sqrt((Other.x - x) * (Other.x - x) + (Other.y - y) * (Other.y - y)));
        }

        /// <summary>
        /// d is the fraction along the way from this to v: 0 gives this, 1 gives v, 0.5 the
        /// midpoint. For example, (0,0) to (10,4) with 0.5 gives (5,2). Values outside 0..1 extend
        /// the line beyond the two points.
        /// </summary>
        public CVector2D GetPointOnLine(CVector2D v, double d)
        {
            // v - this -> d -> return

            CVector2D pPoint = new CVector2D
            {
                x = x + (v.x - x) * d,
                y = y + (v.y - y) * d
            };

            return pPoint;
        }

        public void Mul(double s)
        {
            x = x * s;
            y = y * s;
        }

        public void Add(CVector2D o)
        {
            x += o.x;
            y += o.y;
        }
    }
}
