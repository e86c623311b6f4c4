/*
 * Builds a four-step assistant for entering connection access data: connection type, login, URLs
 * with certificate fingerprints, and a connection test. The constructor preloads the inputs of
 * each step from the shared CZugangsdaten.Current, and SetDataFromDialog writes them back. When
 * the assistant finishes with the MobilKonverter or NurEmail type, the values are written and
 * saved at once; for other types this class saves nothing on finishing. Virtual members let
 * subclasses check a chosen type, enable the e-mail-only type, rename the converter and change the
 * notes.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using System.Collections.Generic;
using System.Threading.Tasks;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;

namespace WebServerBase.Assistenten
{
    public class CAssistentMainPage_Zugangsdaten : CAssistentMainPage
    {
        /// <summary>
        /// Public, unlike the other steps; its type input is what SetDataFromDialog and
        /// OnDoneAssistent_CanBlock read.
        /// </summary>
        public CAssistentSchritt_Zugangsdaten_Type m_Type;
        CAssistentSchritt_Zugangsdaten_WebServer_URL m_URL;
        CAssistentSchritt_Zugangsdaten_WebServer_Login m_Login;
        CAssistentSchritt_Verbindungstest m_Verbindungstest;

        public CAssistentMainPage_Zugangsdaten() : base()
        {
            m_Type = new CAssistentSchritt_Zugangsdaten_Type(this);
            m_Login = new CAssistentSchritt_Zugangsdaten_WebServer_Login(this);
            m_URL = new CAssistentSchritt_Zugangsdaten_WebServer_URL(this);
            m_Verbindungstest = new CAssistentSchritt_Verbindungstest(this);
            m_Type.m_TypeEingabe.m_Typ = CZugangsdaten.Current.m_VerbindungsTyp;
            m_URL.m_URL1.m_Value = CZugangsdaten.Current.m_Url1;
            m_URL.m_URL2.m_Value = CZugangsdaten.Current.m_Url2;
            m_URL.m_URL1Fingerprint.m_Value = CZugangsdaten.Current.m_Url1ZertifikatFingerprint;
            m_URL.m_URL2Fingerprint.m_Value = CZugangsdaten.Current.m_Url2ZertifikatFingerprint;
            m_Login.m_Login.m_Value = CZugangsdaten.Current.m_Login;
            m_Login.m_Password.m_Value = CZugangsdaten.Current.m_Password;
            // The order of these Add calls sets the step order shown to the user: type, login,
            // URL, connection test.
            m_Schritte.Add(m_Type);
            m_Schritte.Add(m_Login);
            m_Schritte.Add(m_URL);
            m_Schritte.Add(m_Verbindungstest);
        }

        /// <summary>
        /// The base version completes at once with null for any type; overrides can return a string
        /// for a given type instead.
        /// </summary>
        public virtual Task<string> KannWaehlenVerbindungstyp(T_VerbindungsTyp Typ)
        {
            return Task.FromResult<string>(null);
        }

        /// <summary>
        /// Copies the step inputs into the shared access data but does not save them. For any type
        /// other than a web server connection, every URL, fingerprint, login and password field is
        /// set to an empty string rather than keeping what was entered.
        /// </summary>
        public void SetDataFromDialog()
        {
            CZugangsdaten.Current.m_VerbindungsTyp = m_Type.m_TypeEingabe.m_Typ;
            if (CZugangsdaten.IstVerbindungsTypWebServer)
            {
                CZugangsdaten.Current.m_Url1 = m_URL.m_URL1.m_Value;
                CZugangsdaten.Current.m_Url2 = m_URL.m_URL2.m_Value;
                CZugangsdaten.Current.m_Url1ZertifikatFingerprint = m_URL.m_URL1Fingerprint.m_Value;
                CZugangsdaten.Current.m_Url2ZertifikatFingerprint = m_URL.m_URL2Fingerprint.m_Value;
                CZugangsdaten.Current.m_Login = m_Login.m_Login.m_Value;
                CZugangsdaten.Current.m_Password = m_Login.m_Password.m_Value;
            }
            else
            {
                CZugangsdaten.Current.m_Url1 = "";
                CZugangsdaten.Current.m_Url2 = "";
                CZugangsdaten.Current.m_Url1ZertifikatFingerprint = "";
                CZugangsdaten.Current.m_Url2ZertifikatFingerprint = "";
                CZugangsdaten.Current.m_Login = "";
                CZugangsdaten.Current.m_Password = "";
            }
        }

        /// <summary>
        /// Writes and saves only for the two types that need no web server connection, yet always
        /// reports success, so finishing is never blocked here even when nothing was written.
        /// </summary>
        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            if ((m_Type.m_TypeEingabe.m_Typ == T_VerbindungsTyp.MobilKonverter) || (m_Type.m_TypeEingabe.m_Typ == T_VerbindungsTyp.NurEmail))
            {
                SetDataFromDialog();
                CZugangsdaten.Current.SaveNow();
            }
            return CSuccessResult.OK(null);
        }

        /// <summary>
        /// Returns false in the base class; subclasses override it to report that the e-mail-only
        /// connection type is supported.
        /// </summary>
        public virtual bool SupportTypNurEmail()
        {
            return false;
        }

        public virtual string GetNameMobilkonverter()
        {
            return "MF MobilKonverter";
        }

        /// <summary>
        /// Appends three text frames, a general note followed by one note for each connection kind;
        /// overrides can add further frames or replace these.
        /// </summary>
        public virtual void AddHinweise(List<CDialogFrame> content)
        {
            content.Add(new CDialogFrame_SimpleText("Hinweise", "Details siehe auch Handbuch"));
            content.Add(new CDialogFrame_SimpleText("Verbindung über MF WebServer", 
                "Richtet sich an größere Firmen" + "\n"
                + "Anwendung MF_WebServer.exe erfordert Client-/Server-Paket MF_Dach/MF_Handwerk" + "\n"
                + "Maximale Funktionalität MF Mobil" + "\n"
                + "z.B. Synchronisieren automatisch"));
            content.Add(new CDialogFrame_SimpleText("Verbindung über MF MobilKonverter",
                "Richtet sich an kleinere Firmen" + "\n"
                + "Anwendung MF_MobilKonverter.exe in jedem MF_Dach/MF_Handwerk-Paket enthalten" + "\n"
                + "Eingeschränkte Funktionalität MF Mobil" + "\n"
                + "Achtung! Synchronisieren muss immer manuell erfolgen."));
        }
    }
}
