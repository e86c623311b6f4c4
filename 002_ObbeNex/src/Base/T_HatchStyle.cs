namespace ObbeNex.Base
{
    /// <summary>
    /// First and Last mark the valid range; the values from 2 to 7 are the hatch patterns.
    /// </summary>
    public enum T_HatchStyle
    {
        First = T_HatchStyle.STYLE_LEER,
        STYLE_LEER = 0,
        STYLE_SOLID = 1,

        STYLE_HS_BDIAGONAL = 2,
        STYLE_HS_CROSS = 3,
        STYLE_HS_DIAGCROSS = 4,
        STYLE_HS_FDIAGONAL = 5,
        STYLE_HS_HORIZONTAL = 6,
        STYLE_HS_VERTICAL = 7,

        Last = T_HatchStyle.STYLE_HS_VERTICAL,
    }
}
