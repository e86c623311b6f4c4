/*
 * Five end kinds: two closed kinds and three open-end styles.
 */
namespace FenbeVan.PolygonClipper
{
    public enum EndType
    {
        etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound
    }
}
