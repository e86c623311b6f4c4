/*
 * Integer width and height pair, cx and cy, returned by CRect2D_Int.Size; both default to 0.
 */
namespace FenbeVan.BasePolygon
{
    public class CSize2D_Int
    {
        public int cx;
        public int cy;

        public CSize2D_Int(int _cx, int _cy)
        {
            cx = _cx;
            cy = _cy;
        }
        public CSize2D_Int()
        {
            cx = 0;
            cy = 0;
        }
    }
}
