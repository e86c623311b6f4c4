using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Download;
using WebServerBase.Assistenten;
using Xamarin.Essentials;


namespace WebServerBase.Zugangsdaten
{

    //###################################################

    public enum T_VerbindungsTyp
    {
        /// <summary>
        /// 0 is the default of an unset field and lies outside the FirstItemType..LastItemType
        /// range.
        /// </summary>
        Unbekannt = 0,

        /// <summary>
        /// Range markers alias real kinds; a new kind must move LastItemType so loops over the
        /// range include it.
        /// </summary>
        FirstItemType=1,

        WebServer = 1,
        MobilKonverter= 2,
        NurEmail = 3,

        LastItemType=3,

        /// <summary>
        /// Outside the choice range: works only with the built-in data (no server, no user files).
        /// </summary>
        Native = 4
    }

    //###################################################
    //###################################################
}
