/*
 * Names four set operations for combining polygons: intersection, union, difference, xor.
 */
namespace FenbeVan.PolygonClipper
{
    public enum ClipType
    {
        ctIntersection, ctUnion, ctDifference, ctXor
    }
}
