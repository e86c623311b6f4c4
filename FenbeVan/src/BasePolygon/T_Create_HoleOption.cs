namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Option für das Nutzen einer vorhandenen Ausdehnung als Hole oder als Polygon
    /// </summary>
    public enum T_Create_HoleOption { NoHole, Hole, NoChange, NoHoles = NoHole, NOTSPECIFIED = NoChange };
}
