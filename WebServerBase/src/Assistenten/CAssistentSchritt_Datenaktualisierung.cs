/*
 * Base for an assistant step that runs a list of update tasks. BuildAktualisierungen adds two
 * connection tests, one per URL, then an optional access-right task, then the subclass tasks from
 * AppendAktualisierungen. The step keeps the tests and the access-right task so callers can query
 * them. CanHide decides for each task whether its row may be hidden, using the cancel state, the
 * task status and the outcome of the connection tests; once a test succeeds, every test is marked
 * hideable if it failed.
 */
using ObbeNex.AssistentBase;
using System.Collections.Generic;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;

namespace WebServerBase.Assistenten
{
    public abstract class CAssistentSchritt_Datenaktualisierung : CAssistentSchritt_DatenaktualisierungBase
    {
        /// <summary>
        /// Set only by AddZugangsrecht when MitZugangsrecht is true; otherwise it stays null, and
        /// GetDatenaktualisierung_Zugangsrecht then returns null.
        /// </summary>
        protected CDatenaktualisierungBase m_Zugangsrecht;

        protected abstract void AppendAktualisierungen(List<CDatenaktualisierungBase> Array);

        /// <summary>
        /// Filled by AddVerbindungstest and read by all the test queries below; it is empty until
        /// the tasks are built.
        /// </summary>
        protected List<CDatenaktualisierung_VerbindungstestBase> m_VerbindungstestArray
            = new List<CDatenaktualisierung_VerbindungstestBase>();

        public CAssistentSchritt_Datenaktualisierung(CAssistentMainPage _Parent, string _Kurzbezeichnung)
            : base(_Parent, _Kurzbezeichnung)
        {
        }

        public virtual bool MitWebServerVerbindung()
        {
            return CZugangsdaten.IstVerbindungsTypWebServer;
        }

        /// <summary>
        /// The URL1 test is added before the URL2 test, so GetErfolgreichenVerbindungstest returns
        /// the URL1 test when both succeed.
        /// </summary>
        protected virtual void AddVerbindungstest(List<CDatenaktualisierungBase> Array)
        {
            m_VerbindungstestArray.Add(new CDatenaktualisierung_VerbindungstestBase_NurUrl1(this));
            m_VerbindungstestArray.Add(new CDatenaktualisierung_VerbindungstestBase_NurUrl2(this));
            Array.AddRange(m_VerbindungstestArray);
        }

        protected virtual CDatenaktualisierung_Zugangsrecht CreateDatenaktualisierung_Zugangsrecht()
        {
            return new CDatenaktualisierung_Zugangsrecht(this);
        }

        protected virtual void AddZugangsrecht(List<CDatenaktualisierungBase> Array)
        {
            if (MitZugangsrecht())
                Array.Add(m_Zugangsrecht = CreateDatenaktualisierung_Zugangsrecht());
        }

        /// <summary>
        /// Order matters: connection tests first, then the access-right task, then the subclass
        /// tasks.
        /// </summary>
        protected override void BuildAktualisierungen(List<CDatenaktualisierungBase> Array)
        {
            AddVerbindungstest(Array);
            AddZugangsrecht(Array);
            AppendAktualisierungen(Array);
        }

        public override CDatenaktualisierungBase GetDatenaktualisierung_Zugangsrecht()
        {
            return m_Zugangsrecht;
        }

        public override List<CDatenaktualisierung_VerbindungstestBase> GetDatenaktualisierung_Verbindungstest()
        {
            return m_VerbindungstestArray;
        }

        /// <summary>
        /// Matches by reference, so only the very test objects held in m_VerbindungstestArray
        /// count.
        /// </summary>
        public bool IstVerbindungstest(CDatenaktualisierungBase Aktualisierung)
        {
            foreach (CDatenaktualisierung_VerbindungstestBase DatenaktualisierungVerbindungstest in m_VerbindungstestArray)
                if (DatenaktualisierungVerbindungstest == Aktualisierung)
                    return true;
            return false;
        }

        public CDatenaktualisierung_VerbindungstestBase GetErfolgreichenVerbindungstest()
        {
            foreach (CDatenaktualisierung_VerbindungstestBase DatenaktualisierungVerbindungstest in m_VerbindungstestArray)
                if (DatenaktualisierungVerbindungstest.IstErfolgreich())
                    return DatenaktualisierungVerbindungstest;
            return null;
        }

        public bool HabeErfolgreichenVerbindungstest()
        {
            return GetErfolgreichenVerbindungstest() != null;
        }

        public bool HabeLaufendenVerbindungstest()
        {
            foreach (CDatenaktualisierung_VerbindungstestBase DatenaktualisierungVerbindungstest in m_VerbindungstestArray)
                if (DatenaktualisierungVerbindungstest.IstRunningOderWartestellung())
                    return true;
            return false;
        }

        /// <summary>
        /// Set once cancel is clicked and never reset in this class; from then on CanHide hides
        /// every task that is neither running nor waiting.
        /// </summary>
        bool m_bClickedBtnCancel = false;
        protected override void OnClicked_BtnCancel()
        {
            m_bClickedBtnCancel = true;
            base.OnClicked_BtnCancel();
        }

        /// <summary>
        /// Rules are checked in order and the first match wins. Example: URL1 test succeeded, URL2
        /// test failed. For the failed test the cancel and cancelled rules do not apply, and the
        /// third rule skips tests, so the flag loop marks both tests hideable; it is not
        /// successful, so it is hidden only if CanHideWennFehlgeschlagen then reports true.
        /// </summary>
        public override bool CanHide(CDatenaktualisierungBase Aktualisierung)
        {
            if (m_bClickedBtnCancel && (!Aktualisierung.IstRunningOderWartestellung()))
                return true;
            if (Aktualisierung.m_Status == T_DatenaktualisierungStatus.Cancelled)
                return true;
            // A finished non-test task is hidden while no test is running and none succeeded,
            // which is also the case when the test list is empty.
            if ((!Aktualisierung.IstRunningOderWartestellung()) 
                && (!IstVerbindungstest(Aktualisierung))
                && (!HabeLaufendenVerbindungstest())
                && (!HabeErfolgreichenVerbindungstest()))
                return true;
            if (IstVerbindungstest(Aktualisierung))
                if (HabeErfolgreichenVerbindungstest())
                    foreach (CDatenaktualisierung_VerbindungstestBase Test in m_VerbindungstestArray)
                        Test.m_bCanHideWennFehlgeschlagen = true; // konnte verschwinden
            // Successful or ignored tasks are hidden, failed ones only when their own check allows
            // it, and any other task stays visible.
            if (Aktualisierung.IstErfolgreichOderWirdIgnoriert())
                return true;
            if (Aktualisierung.IstFehlgeschlagen())
                if (Aktualisierung.CanHideWennFehlgeschlagen())
                    return true;

            return false;
        }
    }
}
