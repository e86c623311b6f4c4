namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Bemassung Anzeigeeigenschaft
    /// </summary>
    public enum T_ShowBemassung { Ohne, AutoPos, Direkt };
}
