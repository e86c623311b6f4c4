namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Ausgang der Funktion DrehePolygon_, bei den Fehlermeldungen kann das Szenario aktualisiert werden
    /// </summary>
    public enum T_DrehePolygon_Result { OK, NOPLANE, PARALELL, T_DrehePolygon_Result_DPR_OK = OK }
}
