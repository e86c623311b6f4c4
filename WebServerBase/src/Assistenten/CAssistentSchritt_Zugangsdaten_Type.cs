/*
 * Wizard step where the user picks the connection type. The input frame is set up with the
 * parent's options and followed by the parent's hints. Leaving forward is refused with the
 * parent's error message, or when the type is still Unbekannt, before the base checks run.
 */
using System;
using System.Collections.Generic;
using ObbeNex.AssistentBase;
using ObbeNex.Controls;
using ObbeNex.Base;
using WebServerBase.Zugangsdaten;

namespace WebServerBase.Assistenten
{
    public class CAssistentSchritt_Zugangsdaten_Type : CAssistentSchritt_BaseDialog
    {
        public CZugangsdatenTypeEingabe m_TypeEingabe;
        private CAssistentMainPage_Zugangsdaten m_ParentZugangsdaten;

        public CAssistentSchritt_Zugangsdaten_Type(CAssistentMainPage_Zugangsdaten _Parent) : base(_Parent, "Verbindungstyp")
        {
            m_ParentZugangsdaten = _Parent;
            // The type input gets the parent's email-only flag and converter name when the step is
            // constructed.
            m_TypeEingabe = new CZugangsdatenTypeEingabe(m_ParentZugangsdaten.SupportTypNurEmail(), m_ParentZugangsdaten.GetNameMobilkonverter());
        }

        protected override void GetContentList(List<CDialogFrame> content)
        {
            content.Add(m_TypeEingabe);
            m_ParentZugangsdaten.AddHinweise(content);
        }

        /// <summary>
        /// The parent's check runs first, so its message is returned even when the type is still
        /// Unbekannt. The base check runs only after both checks pass.
        /// </summary>
        public async override System.Threading.Tasks.Task<CSuccessResult> CanLeave()
        {
            var ErrorMessage = await m_ParentZugangsdaten.KannWaehlenVerbindungstyp(m_TypeEingabe.m_Typ);

            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                return CSuccessResult.Fehler(ErrorMessage);
            }

            if (m_TypeEingabe.m_Typ == T_VerbindungsTyp.Unbekannt)
            {
                return CSuccessResult.Fehler("Bitte einen Verbindungstyp wählen");
            }

            return await base.CanLeave();
        }

    }
}
