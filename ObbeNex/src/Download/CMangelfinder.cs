namespace ObbeNex.Download
{
    /// <summary>
    /// Namen für die Übertragung von Listen an den Server: eine Liste "Title" wird als
    /// "Title" + AnzahlVariableName (Anzahl) und "Title0", "Title1", ... (Einträge) gesendet.
    /// </summary>
    public class CMangelfinder
    {
        public const string AnzahlVariableName = "Anzahl";
    }
}
