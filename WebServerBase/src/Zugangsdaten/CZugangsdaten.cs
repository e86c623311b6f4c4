/*
 * Stores the connection settings as app properties in "ZgnData": connection type, two URLs with
 * certificate fingerprints, login and password. One lazily created instance, loaded on first
 * access, backs every static getter. CVerbindungsTypItem turns connection types into labelled
 * choices, and CZugangsdatenTypeEingabe shows them as radio buttons. IstInitialisiert reports what
 * still has to be set before any data exchange.
 */
namespace WebServerBase.Zugangsdaten
{
    using ObbeNex.Data;
    using System;
    using System.Collections.Generic;



    public class CVerbindungsTypItem
    {
        public string m_Name;
        public T_VerbindungsTyp m_Typ;

        public CVerbindungsTypItem( T_VerbindungsTyp _Typ, string NameMobilkonverter) 
        {
            // Only the MobilKonverter type takes its label from the caller; the other types use
            // GetAsText.
            m_Name = _Typ == T_VerbindungsTyp.MobilKonverter ? NameMobilkonverter :  GetAsText(_Typ);
            m_Typ   = _Typ;
        }

        public override string ToString()
        { 
            return m_Name; 
        }

        /// <summary>
        /// Any value without its own case, including Unbekannt, gives "unbekannt".
        /// </summary>
        public static string GetAsText(T_VerbindungsTyp Typ)
        {
            switch (Typ)
            {
                case T_VerbindungsTyp.WebServer: return "MF WebServer";
                case T_VerbindungsTyp.MobilKonverter: return "MF MobilKonverter";
                case T_VerbindungsTyp.NurEmail: return "nur Email ohne Synchronisieren";
                default:
                    return "unbekannt";
            }
        }

        /// <summary>
        /// Walks every enum value from WebServer up to NurEmail by incrementing, so values between
        /// them are included; NurEmail is skipped when bSupportTypNurEmail is false.
        /// </summary>
        public static List<CVerbindungsTypItem> GetListe( bool bSupportTypNurEmail, string NameMobilkonverter)
        {
            List<CVerbindungsTypItem> L = new List<CVerbindungsTypItem>();
            for (T_VerbindungsTyp i = T_VerbindungsTyp.WebServer; i <= T_VerbindungsTyp.NurEmail; i++)
            {
                if (bSupportTypNurEmail || i != T_VerbindungsTyp.NurEmail)
                {
                    L.Add(new CVerbindungsTypItem(i, NameMobilkonverter));
                }
            }

            return L;
        }

    }


    public class CZugangsdaten : CAppProperties
    {
        // Aktuelle Zugangsdaten
        private ObbeNex.Data.CAppPropertyInteger m_PropVerbindungsTyp;

        /// <summary>
        /// The integer property is cast back to the enum; its stored default is 0.
        /// </summary>
        public T_VerbindungsTyp m_VerbindungsTyp {
            get { return (T_VerbindungsTyp) m_PropVerbindungsTyp.m_Value; }
            set {
                m_PropVerbindungsTyp.m_Value = (int)value;
            } }

        /// <summary>
        /// Static shortcuts that go through Current, so the first use triggers loading.
        /// </summary>
        public static bool IstVerbindungsTypMobilKonverter => GetVerbindungsTyp() == T_VerbindungsTyp.MobilKonverter;
        public static bool IstVerbindungsTypWebServer      => GetVerbindungsTyp() == T_VerbindungsTyp.WebServer;


        private ObbeNex.Data.CAppPropertyString m_PropUrl1;
        /// <summary>
        /// Each property wrapper reads and writes one stored key; see the constructor for keys and
        /// defaults.
        /// </summary>
        public string m_Url1   {  get { return m_PropUrl1.m_Value;  } set {    m_PropUrl1.m_Value = value; } }

        private ObbeNex.Data.CAppPropertyString m_PropUrl2;
        public string m_Url2   {  get { return m_PropUrl2.m_Value;  } set {    m_PropUrl2.m_Value = value; } }

        private ObbeNex.Data.CAppPropertyString m_PropUrl1ZertifikatFingerprint;
        public string m_Url1ZertifikatFingerprint   {  get { return m_PropUrl1ZertifikatFingerprint.m_Value;  } set {    m_PropUrl1ZertifikatFingerprint.m_Value = value; } }

        private ObbeNex.Data.CAppPropertyString m_PropUrl2ZertifikatFingerprint;
        public string m_Url2ZertifikatFingerprint   {  get { return m_PropUrl2ZertifikatFingerprint.m_Value;  } set {    m_PropUrl2ZertifikatFingerprint.m_Value = value; } }

        private ObbeNex.Data.CAppPropertyString m_PropLogin;
        public string m_Login  {  get { return m_PropLogin.m_Value;     } set {   m_PropLogin.m_Value = value; } }

        private ObbeNex.Data.CAppPropertyString m_PropPassword;
        public string m_Password  {   get { return m_PropPassword.m_Value; } set {   m_PropPassword.m_Value = value; } }


        /// <summary>
        /// Lazy&lt;T&gt; with a factory, in its default mode, creates the instance once even under
        /// concurrent first access.
        /// </summary>
        private static Lazy<CZugangsdaten> _Current = new Lazy<CZugangsdaten>(CreateCurrent);

        /// <summary>
        /// the current version
        /// </summary>
        public static CZugangsdaten Current
        {
            get
            {
                return _Current.Value;
            }
        }

        /// <summary>
        /// LoadNow runs before the instance is handed out, so Current always returns persisted
        /// values, not just defaults.
        /// </summary>
        private static CZugangsdaten CreateCurrent()
        {
            var X = new CZugangsdaten();
            X.LoadNow();
            return X;
        }

        /// <summary>
        /// Private, so Current is the only way to get an instance; every string property defaults
        /// to "" and the type defaults to 0.
        /// </summary>
        private CZugangsdaten() : base("ZgnData")
        {
            m_PropVerbindungsTyp = new ObbeNex.Data.CAppPropertyInteger(this, "T", 0);
            m_PropUrl1 = new ObbeNex.Data.CAppPropertyString(this, "U1", "");
            m_PropUrl2 = new ObbeNex.Data.CAppPropertyString(this, "U2", "");
            m_PropUrl1ZertifikatFingerprint = new ObbeNex.Data.CAppPropertyString(this, "U1ZF", "");
            m_PropUrl2ZertifikatFingerprint = new ObbeNex.Data.CAppPropertyString(this, "U2ZF", "");
            m_PropLogin = new ObbeNex.Data.CAppPropertyString(this, "Usr", "");
            m_PropPassword = new ObbeNex.Data.CAppPropertyString(this, "Pwd", "");
        }


        public static T_VerbindungsTyp GetVerbindungsTyp()
        {
            return Current.m_VerbindungsTyp;
        }
        public static string GetURL1()
        {
            return Current.m_Url1;
        }
        public static string GetURL2()
        {
            return Current.m_Url2;
        }

        public static string GetURL1ZertifikatFingerprint()
        {
            return Current.m_Url1ZertifikatFingerprint;
        }
        public static string GetURL2ZertifikatFingerprint()
        {
            return Current.m_Url2ZertifikatFingerprint;
        }


        public static string GetLogin()
        {
            return Current.m_Login;
        }
        public static string GetPassword()
        {
            return Current.m_Password;
        }


        /// <summary>
        /// Checks in order: Unbekannt gives an error; WebServer with an empty URL1 gives an error;
        /// every other case is OK, so MobilKonverter and NurEmail pass without a URL.
        /// </summary>
        public static ObbeNex.Base.CSuccessResult IstInitialisiert()
        {
            if ( GetVerbindungsTyp() == T_VerbindungsTyp.Unbekannt)
                return ObbeNex.Base.CSuccessResult.Fehler("Es wurde der Verbindunsgtyp zum Daten-Server noch nicht initialisiert.");
            if (IstVerbindungsTypWebServer && string.IsNullOrEmpty(GetURL1()) )
                return ObbeNex.Base.CSuccessResult.Fehler("Es wurde die URL zum Daten-Server noch nicht initialisiert.");
            return ObbeNex.Base.CSuccessResult.OK();
        }

    }



    /// <summary>
    /// Radio-button dialog for picking the connection type; Unbekannt is the starting value and
    /// "Verbindung über" the title.
    /// </summary>
    public class CZugangsdatenTypeEingabe : ObbeNex.Controls.CDialogFrame_Radiobuttons<T_VerbindungsTyp, CVerbindungsTypItem>
    {
        bool m_bSupportTypNurEmail;
        string m_NameMobilkonverter;

        public CZugangsdatenTypeEingabe(bool _bSupportTypNurEmail, string _NameMobilkonverter) : base(T_VerbindungsTyp.Unbekannt, "Verbindung über")
        {
            m_bSupportTypNurEmail = _bSupportTypNurEmail;
            m_NameMobilkonverter = _NameMobilkonverter;
        }

        /// <summary>
        /// Choices are rebuilt from the flags stored in the constructor, so NurEmail appears only
        /// when it was enabled.
        /// </summary>
        protected override List<CVerbindungsTypItem> GetData()
        {
            return CVerbindungsTypItem.GetListe(m_bSupportTypNurEmail, m_NameMobilkonverter);
        }

        /// <summary>
        /// Maps a chosen item back to its enum value.
        /// </summary>
        protected override T_VerbindungsTyp GetType(CVerbindungsTypItem Item)
        {
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_VerbindungsTyp e1, T_VerbindungsTyp e2)
        {
            return e1 == e2;
        }
    }
}
