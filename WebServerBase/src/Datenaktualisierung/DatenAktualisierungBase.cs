/*
 * Enums for the data-update feature: which network conditions allow updates, and the status of an
 * update run.
 */
namespace WebServerBase.Datenaktualisierung
{

    //#################################################    
    public enum T_DatenaktualisierungNetworkTyp
    {
        Never = 0,
        Always = 1,
        NotMetered = 2,

        /// <summary>
        /// FirstValue and LastValue alias 0 and 2, bounding the range Never through NotMetered.
        /// </summary>
        FirstValue = 0,
        LastValue = 2
    }

    //#################################################    
    public enum T_DatenaktualisierungStatus
    {
        WarteAufStart = 0,
        InArbeit = 1,
        ZugangsRechtFehlt = 2,
        BeendetDaMetered = 3,
        BeendetDaAusgeschaltet = 4,
        Fehler = 5,
        Abgeschlossen = 6,
        Cancelled = 7
    }
}
