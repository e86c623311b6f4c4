namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Ecke kann als Innen- oder Ausseneck definiert werden oder ist noch undefiniert
    /// </summary>
    public enum T_EckTyp { UNDEF = -1, INNENECK = 1, AUSSENECK = 2, Inneneck = INNENECK, InnenEckig = INNENECK, Aussenecke = AUSSENECK };
}
