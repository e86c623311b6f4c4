namespace ObbeNex.Base
{
    /// <summary>
    /// Kennzeichnet einen Datenaktualisierungs-Job (WebServerBase.CDatenaktualisierungBase); wird an
    /// CInfoUeberDatenstandBase.SetNow übergeben, damit die Widgets nach einer Aktualisierung neu gezeichnet werden.
    /// </summary>
    public interface IDatenaktualisierungBase
    {
    }
}
