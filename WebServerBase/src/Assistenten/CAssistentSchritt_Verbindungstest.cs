/*
 * Wizard step of the credentials wizard that runs a single connection test with the newly entered
 * credentials. The step may be left only once that test has succeeded; until then CanLeave returns
 * a stored failure, which a cancel replaces with a cancellation message. The step shows only when
 * the chosen connection type is WebServer. On re-entry the existing task is set back to waiting,
 * so the watchdog starts it again without the list being rebuilt.
 */
using System;
using System.Collections.Generic;
using ObbeNex.AssistentBase;
using ObbeNex.Pages;
using WebServerBase;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;
using ObbeNex.Base;
using ObbeNex.Controls;

namespace WebServerBase.Assistenten
{
    class CAssistentSchritt_Verbindungstest : CAssistentSchritt_DatenaktualisierungBase
    {
        private CAssistentMainPage_Zugangsdaten m_PageZugangsdaten;

        private CDatenaktualisierung_VerbindungstestMitNeuenZugangsdaten m_Verbindungstest;

        /// <summary>
        /// Failure returned by CanLeave until the test succeeds; cancelling replaces it with the
        /// cancellation message.
        /// </summary>
        private CSuccessResult m_CurrentResult = CSuccessResult.Fehler("Verbindungstest noch nicht abgeschlossen");

        public CAssistentSchritt_Verbindungstest(CAssistentMainPage_Zugangsdaten _Parent) : base(_Parent, "Verbindungstest")
        {
            m_PageZugangsdaten = _Parent;
        }

        public override System.Threading.Tasks.Task OnCannotLeave(string Fehlermeldung)
        {
            return base.OnCannotLeave(Fehlermeldung + "\n\nEin erfolgreicher Verbindungstest ist notwendig zum Beenden des Assistenten.");
        }

        /// <summary>
        /// A successful test always wins, even after an earlier cancel; otherwise the stored
        /// failure is returned.
        /// </summary>
        public override System.Threading.Tasks.Task<CSuccessResult> CanLeave()
        {
            if (m_Verbindungstest != null && m_Verbindungstest.IstErfolgreich())
            {
                return System.Threading.Tasks.Task.FromResult(CSuccessResult.OK());
            }
            return System.Threading.Tasks.Task.FromResult(m_CurrentResult);
        }

        /// <summary>
        /// Cancels the tasks through the base first, then records why leaving forward is refused.
        /// </summary>
        protected override void OnClicked_BtnCancel()
        {
            base.OnClicked_BtnCancel();
            m_CurrentResult = CSuccessResult.Fehler("Verbindungstest wurde abgebrochen");
        }

        protected override void BuildAktualisierungen(List<CDatenaktualisierungBase> Array)
        {
            Array.Add(m_Verbindungstest = new CDatenaktualisierung_VerbindungstestMitNeuenZugangsdaten(m_PageZugangsdaten, this));
        }

        /// <summary>
        /// Always a one-element list; its element is null until BuildAktualisierungen has created
        /// the test.
        /// </summary>
        public override List<CDatenaktualisierung_VerbindungstestBase> GetDatenaktualisierung_Verbindungstest()
        {
            return new List<CDatenaktualisierung_VerbindungstestBase>() { m_Verbindungstest };
        }

        public override bool IsVisible()
        {
            return m_PageZugangsdaten.m_Type.m_TypeEingabe.m_Typ == T_VerbindungsTyp.WebServer;
        }

        /// <summary>
        /// Sets every task back to WarteAufStart with an empty text, so StarteTask in the watchdog
        /// can run the test again. The list is not rebuilt, because BuildAktualisierungen builds
        /// only when it is empty.
        /// </summary>
        public override void OnReEnter()
        {
            foreach (var Aktualisierung in m_Aktualisierungen)
            {
                Aktualisierung.SetTaskStatusNow(T_DatenaktualisierungStatus.WarteAufStart, "");
            }
            base.OnReEnter();
        }
    }
}
