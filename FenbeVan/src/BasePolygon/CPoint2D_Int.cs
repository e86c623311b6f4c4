namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Integer point, e.g. a floor-plan template point in percent.
    /// </summary>
    public class CPoint2D_Int
    {
        public int x;
        public int y;

        public CPoint2D_Int(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }
}
