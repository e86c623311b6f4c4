/*
 * Wizard step of the credentials wizard that collects a login and a password, with the password
 * entered in masked mode, and shows only for the WebServer connection type. Before leaving
 * forward, the login and then the password are validated through DDX, and the first failure is
 * returned unchanged.
 */
using System.Collections.Generic;
using ObbeNex.AssistentBase;
using ObbeNex.Pages;
using WebServerBase;
using WebServerBase.Zugangsdaten;
using ObbeNex.Base;
using ObbeNex.Controls;

namespace WebServerBase.Assistenten
{
    class CAssistentSchritt_Zugangsdaten_WebServer_Login : CAssistentSchritt_BaseDialog
    {
        private CAssistentMainPage_Zugangsdaten m_PageZugangsdaten;


        /// <summary>
        /// Public so that other parts of the wizard can read the entered values.
        /// </summary>
        public CDialogFrame_EingabeString m_Login = new CDialogFrame_EingabeString("", "Login");
        public CDialogFrame_EingabeString m_Password = new CDialogFrame_EingabeString("", "Passwort");


        public CAssistentSchritt_Zugangsdaten_WebServer_Login(CAssistentMainPage_Zugangsdaten _Parent) : base(_Parent, "Login")
        {
            m_Password.SetPasswordMode(true);
            m_PageZugangsdaten = _Parent;
        }

        protected override void GetContentList(List<CDialogFrame> content)
        {
            content.Add(m_Login);
            content.Add(m_Password);
        }

        public override bool IsVisible()
        {
            return m_PageZugangsdaten.m_Type.m_TypeEingabe.m_Typ == T_VerbindungsTyp.WebServer;
        }

        /// <summary>
        /// The login is checked before the password, so a bad login hides any password error; the
        /// base check runs only when both pass.
        /// </summary>
        public override System.Threading.Tasks.Task<CSuccessResult> CanLeave()
        {
            var Result = m_Login.DDX();
            if (!CSuccessResult.Success(Result))
            {
                return System.Threading.Tasks.Task.FromResult(Result);
            }

            Result = m_Password.DDX();
            if (!CSuccessResult.Success(Result))
            {
                return System.Threading.Tasks.Task.FromResult(Result);
            }

            return base.CanLeave();
        }
    }
}
