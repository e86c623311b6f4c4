/*
 * Internal pair of horizontal directions: right-to-left and left-to-right.
 */
namespace FenbeVan.PolygonClipper
{
    internal enum Direction
    {
        dRightToLeft,
        dLeftToRight
    }
}
