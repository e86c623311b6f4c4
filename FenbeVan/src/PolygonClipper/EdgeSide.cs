/*
 * Internal tag that marks a side as left or right.
 */
namespace FenbeVan.PolygonClipper
{
    internal enum EdgeSide
    {
        esLeft,
        esRight
    }
}
