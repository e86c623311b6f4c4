namespace FenbeVan.BasePolygon
{
    public class CGrundrissLinie
    {
        public CGrundrissPoint p1;
        public CGrundrissPoint p2;

        public CGrundrissLinie(CGrundrissPoint _p1, CGrundrissPoint _p2)
        {
            p1 = _p1;
            p2 = _p2;
        }

        public CSize2D_Int GetDXDY()
        {
            return new CSize2D_Int(p2.p.x - p1.p.x, p2.p.y-p1.p.y);
        }

        /// <summary>
        /// Gibt die gemessene Länge der Linie zurück, die im ersten Punkt der Linie gespeichert ist
        /// </summary>
        public double GetGemesseneLaenge()
        {
            return p1.Laenge;
        }

        /// <summary>
        /// Setzt die gemessene Länge in den ersten Punkt der Linie
        /// </summary>
        public void SetGemesseneLaenge(double Laenge)
        {
            p1.Laenge = Laenge;
        }
    }
    public class CGrundrissPoint
    {
        public bool FehlerInLinie = false;
        public bool IstAutomatikWert = false;
        public CPoint2D_Int p;
        public double Laenge;

        public CGrundrissPoint(int _x, int _y)
        {
            p = new CPoint2D_Int(_x, _y);
        }

        /// <summary>
        /// p is held in percent of the rectangle. For example, x = 50 on a rectangle with left = 10
        /// and width 200 gives 10 + 50*200/100 = 110. The integer division truncates.
        /// </summary>
        public CPoint2D_Int GetKoord(CRect2D_Int Rect)
        {
            return new CPoint2D_Int(Rect.left + p.x * Rect.Width / 100, Rect.top + p.y * Rect.Height / 100);
        }
    }
}
