/*
 * Three join styles to choose from: square, round and miter.
 */
namespace FenbeVan.PolygonClipper
{
    public enum JoinType
    { jtSquare, jtRound, jtMiter }
}
