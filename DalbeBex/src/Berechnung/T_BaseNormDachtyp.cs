/*
 * Roof shapes used in calculation, with None at zero and IgnoriereBerechnung as the last value.
 */
namespace DalbeBex.Berechnung
{
    //-------------------------------------------------
    public enum T_BaseNormDachtyp
    {
        None = 0,
        Flachdach = 1,
        Pultdach = 2,
        Satteldach = 3,
        Walmdach = 4,
        Trogdach = 5,
        IgnoriereBerechnung = 6,
    }
}
