/*
 * Holds the user's permissions as app properties in "Permission": one access information object
 * per feature area, and a flag that records whether the web server has supplied the data.
 * CZugangsrecht is the app-wide instance, created lazily and loaded on first access. Static checks
 * read that instance. IstInitialisiert treats data as missing until the flag is set, except for
 * email-only connections. InitFrom copies another set entry by entry, by list position.
 */
namespace WebServerBase.Zugriffsrechte
{
    using ObbeNex.Base;
    using ObbeNex.Data;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class CZugangsrecht : CZugangsrechtBase
    {
        /// <summary>
        /// Created once on first access to Current, with the same Lazy pattern as the connection
        /// settings.
        /// </summary>
        private static Lazy<CZugangsrecht> _Current = new Lazy<CZugangsrecht>(CreateCurrent);

        /// <summary>
        /// the current version
        /// </summary>
        public static CZugangsrecht Current
        {
            get
            {
                return _Current.Value;
            }
        }


        /// <summary>
        /// Loads the stored permissions before the instance is returned.
        /// </summary>
        private static CZugangsrecht CreateCurrent()
        {
            var X = new CZugangsrecht();
            X.LoadNow();
            return X;
        }

        /// <summary>
        /// Protected, so outside code gets the shared instance through Current.
        /// </summary>
        protected CZugangsrecht()
            : base()
        {

        }

        /// <summary>
        /// True when any one of the three time-recording areas (time sheet, time sheet overall
        /// view, time list) grants main access.
        /// </summary>
        public static bool HabeZugangsrecht_StammdatenZeit()
        {
            return Current.ZugangsInformation_StdZettel.m_MainZugang || Current.ZugangsInformation_StdZettelGesamtanzeige.m_MainZugang || Current.ZugangsInformation_Zeitliste.m_MainZugang;
        }



        /// <summary>
        /// Delegates to the shared check with the app-wide instance.
        /// </summary>
        public static CSuccessResult IstInitialisiert()
        {
            return CZugangsrechtCommonBase.IstInitialisiert(Current);
        }
    }


    /// <summary>
    /// Creates one object for every feature area and passes this as owner.
    /// </summary>
    public class CZugangsrechtBase : CZugangsrechtCommonBase
    {
        public CZugangsInformation_Dokument ZugangsInformation_Dokument;
        public CZugangsInformation_ProspektBrowser ZugangsInformation_ProspektBrowser;
        public CZugangsInformation_StammdatenKunden ZugangsInformation_StammdatenKunden;
        public CZugangsInformation_StammdatenPosten ZugangsInformation_StammdatenPosten;
        public CZugangsInformation_StammdatenMaterial ZugangsInformation_StammdatenMaterial;
        public CZugangsInformation_InterneMail ZugangsInformation_InterneMail;
        public CZugangsInformation_Anrufmonitor ZugangsInformation_Anrufmonitor;
        public CZugangsInformation_Termine ZugangsInformation_Termine;
        public CZugangsInformation_BearbeiterInfos ZugangsInformation_BearbeiterInfos;
        public CZugangsInformation_Projekte ZugangsInformation_Projekte;
        public CZugangsInformation_Wartungen ZugangsInformation_Wartungen;
        public CZugangsInformation_Objekte ZugangsInformation_Objekte;
        public CZugangsInformation_BstPlaner ZugangsInformation_BstPlaner;

        public CZugangsInformation_StdZettel ZugangsInformation_StdZettel;
        public CZugangsInformation_StdZettelGesamtanzeige ZugangsInformation_StdZettelGesamtanzeige;
        public CZugangsInformation_Zeitliste ZugangsInformation_Zeitliste;
        public CZugangsInformation_Abwesenheiten ZugangsInformation_Abwesenheiten;


        /// <summary>
        /// The base class receives "Permission" as the storage name.
        /// </summary>
        protected CZugangsrechtBase()
            : base("Permission")
        {
            ZugangsInformation_Dokument             = new CZugangsInformation_Dokument(this);
            ZugangsInformation_ProspektBrowser      = new CZugangsInformation_ProspektBrowser(this);
            ZugangsInformation_StammdatenKunden     = new CZugangsInformation_StammdatenKunden(this);
            ZugangsInformation_StammdatenPosten     = new CZugangsInformation_StammdatenPosten(this);
            ZugangsInformation_StammdatenMaterial   = new CZugangsInformation_StammdatenMaterial(this);
            ZugangsInformation_InterneMail          = new CZugangsInformation_InterneMail(this);
            ZugangsInformation_Anrufmonitor         = new CZugangsInformation_Anrufmonitor(this);
            ZugangsInformation_Termine              = new CZugangsInformation_Termine(this);
            ZugangsInformation_BearbeiterInfos      = new CZugangsInformation_BearbeiterInfos(this);
            ZugangsInformation_Projekte             = new CZugangsInformation_Projekte(this);
            ZugangsInformation_Wartungen            = new CZugangsInformation_Wartungen(this);
            ZugangsInformation_Objekte              = new CZugangsInformation_Objekte(this);
            ZugangsInformation_BstPlaner            = new CZugangsInformation_BstPlaner(this);

            ZugangsInformation_StdZettel            = new CZugangsInformation_StdZettel(this);
            ZugangsInformation_StdZettelGesamtanzeige = new CZugangsInformation_StdZettelGesamtanzeige(this);
            ZugangsInformation_Zeitliste            = new CZugangsInformation_Zeitliste(this);
            ZugangsInformation_Abwesenheiten        = new CZugangsInformation_Abwesenheiten(this);
        }
    }


    public class CZugangsrechtCommonBase : ObbeNex.Data.CAppProperties
    {
        // Vom Webserver müssen die Zugriffsrechte geladen werden
        private ObbeNex.Data.CAppPropertyBool m_PropHabeDatenVonWebServer;

        public bool m_HabeDatenVonWebServer          {  get { return m_PropHabeDatenVonWebServer.m_Value; }  set {     m_PropHabeDatenVonWebServer.m_Value = value; } }


        /// <summary>
        /// Shared by InitFrom, HabeEinenZugang and the XML element; InitFrom pairs entries by
        /// position, so two sets must keep the same order.
        /// </summary>
        public List<CZugangsInformationBase> m_ZugangsInformationen = new List<CZugangsInformationBase>();

        protected CZugangsrechtCommonBase(string FileName = "Permission") : base(FileName)
        {
            m_PropHabeDatenVonWebServer = new ObbeNex.Data.CAppPropertyBool(this, "DatenVonWebServer", false);
        }
        

        /// <summary>
        /// The inner if runs only when the connection type is not NurEmail. Example: WebServer with
        /// the flag false gives an error; NurEmail always gives OK.
        /// </summary>
        public static CSuccessResult IstInitialisiert(CZugangsrechtCommonBase Current)
        {
            if (Zugangsdaten.CZugangsdaten.Current.m_VerbindungsTyp != Zugangsdaten.T_VerbindungsTyp.NurEmail)
            if ( Current.m_HabeDatenVonWebServer == false)
                return CSuccessResult.Fehler("Datenaktualisierung wurde noch nicht durchgeführt.");
            return CSuccessResult.OK();
        }

        /// <summary>
        /// Iterates over this set's count and indexes Other with the same positions, so Other must
        /// hold at least as many entries, in the same order.
        /// </summary>
        public virtual void InitFrom(CZugangsrechtBase Other)
        {
            for ( int i = 0; i < this.m_ZugangsInformationen.Count; i++)
            {
                CZugangsInformationBase ThisInfo = this.m_ZugangsInformationen[i];
                CZugangsInformationBase OtherInfo = Other.m_ZugangsInformationen[i];

                ThisInfo.InitFrom(OtherInfo);
            }
        }

        /// <summary>
        /// Internal, so only this assembly can register entries.
        /// </summary>
        internal void Add(CZugangsInformationBase Info)
        {
            this.m_ZugangsInformationen.Add(Info);
        }

        /// <summary>
        /// Only entries that are CZugangsInformation are checked; the first one with main access
        /// returns true, and an empty list returns false.
        /// </summary>
        public bool HabeEinenZugang()
        {
            foreach (var Info in this.m_ZugangsInformationen)
            {
                CZugangsInformation ZgInfo = Info as CZugangsInformation;
                if (ZgInfo != null && ZgInfo.m_MainZugang)
                    return true;
            }
            return false;
        }
    }
}
