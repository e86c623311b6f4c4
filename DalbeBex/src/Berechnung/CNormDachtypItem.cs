/*
 * Pairs a norm roof type with the preview polygons built for it.
 */
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypItem
    {
        public CBaseNormDachtyp pBaseNormDachtyp;
        public CPolygonSet PolygonSet = new CPolygonSet();
    }
}
