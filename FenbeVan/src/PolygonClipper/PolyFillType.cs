/*
 * Four fill rules: even-odd, non-zero, positive and negative.
 */
namespace FenbeVan.PolygonClipper
{
    public enum PolyFillType
    { pftEvenOdd, pftNonZero, pftPositive, pftNegative }
}
