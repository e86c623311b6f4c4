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

        // Weitere Namen, unter denen die Teile FenbeVan/DalbeBex und CTableCanvas dieselben Stile verwenden.
        STYLE_NONE = STYLE_LEER, NONE = STYLE_LEER, HS_NONE = STYLE_LEER, None = STYLE_LEER, Keine = STYLE_LEER,
        HS_LEER = STYLE_LEER, Void = STYLE_LEER, T_BackGround = STYLE_LEER,
        Solid = STYLE_SOLID, SolidHatch = STYLE_SOLID, FullSolid = STYLE_SOLID, Farbe = STYLE_SOLID,
        Schraffur = STYLE_HS_BDIAGONAL, _10Degree = STYLE_HS_BDIAGONAL, DashedUpwardDiagonal = STYLE_HS_BDIAGONAL,
        DiagonalCross = STYLE_HS_DIAGCROSS, GedrueckteButtons = STYLE_HS_DIAGCROSS, ForwardDiagonal = STYLE_HS_FDIAGONAL,
        HatchStyle_NORMAL = First, HatchStyle_DIAGONAL_RECHTS = Last,
        /// <summary>
        /// Loch (Aussparung): die Fläche wird nicht gefüllt, wie bei "Keine" (PolygonSetCanvas
        /// zeichnet STYLE_LEER nicht; eine Farbwahl bei "Keine" wäre sonst sichtbar).
        /// </summary>
        Loch = STYLE_LEER,
    }
}
