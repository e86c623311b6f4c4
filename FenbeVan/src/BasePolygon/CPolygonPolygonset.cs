namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// An area together with the polygon set it belongs to (input of the roof generation).
    /// </summary>
    public class CPolygonPolygonset
    {
        public CPolygon pPolygon;
        public CPolygonSet pPolygonSet;

        public CPolygonPolygonset(CPolygon _pPolygon, CPolygonSet _pPolygonSet)
        {
            pPolygon = _pPolygon;
            pPolygonSet = _pPolygonSet;
        }
    }
}
