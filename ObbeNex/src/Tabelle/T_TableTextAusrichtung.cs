/*
 * Table text alignment, where Left and Right alias Links and Rechts, so each pair compares equal.
 */
namespace ObbeNex.Tabelle
{
    public enum T_TableTextAusrichtung
    {
        Links = 0,
        Mitte,
        Rechts,
        Left = Links,
        Right = Rechts
    }
}
