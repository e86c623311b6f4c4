/*
 * Runs a wizard step that drives a list of data-update tasks from a background watchdog loop and
 * shows their progress. BuildAktualisierungen fills m_Aktualisierungen once through the abstract
 * overload and then starts the watchdog. Every 250 ms the watchdog applies the status reports that
 * OnNewStatus queued from any thread, lets each task try to start given the current running count,
 * and recounts task states into m_CountTasksInfo. It then posts the hint label, the cancel and
 * progress visibility and the details list to the main thread. When every task may be hidden and
 * the parent is at step 0 or missing, the loop stops and the step closes itself.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Download;
using ObbeNex.Pages;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;
using Xamarin.Forms;

namespace WebServerBase.Assistenten
{
    /// <summary>
    /// Subclasses supply the tasks through the abstract BuildAktualisierungen overload and can
    /// steer hiding, start order and foreground updates through the virtual members.
    /// </summary>
    public abstract class CAssistentSchritt_DatenaktualisierungBase : ObbeNex.AssistentBase.CAssistentSchritt
    {
        /// <summary>
        /// Task list in the order the subclass added it; CanStartTaskNow compares positions in this
        /// list, so the order ranks dependencies.
        /// </summary>
        protected List<CDatenaktualisierungBase> m_Aktualisierungen = new List<CDatenaktualisierungBase>();
        /// <summary>
        /// The watchdog task and its token source; CancelWatchDog clears the task so a later
        /// StartWatchDog builds a fresh one.
        /// </summary>
        private Task m_TaskWatchDog = null;
        private CancellationTokenSource m_WatchDog_CancellationTokenSource = null;

        private CStartButton m_btnCancel;
        private CStartButton m_btnDetails;

        private Xamarin.Forms.Label m_ShortHinweisLabel;

        private CProgressControl m_ProgressControl;

        protected MFListView<CAktualisierungInfoZeile> m_ListView;

        private List<CAktualisierungInfoZeile> m_InfoZeilen = new List<CAktualisierungInfoZeile>();


        /// <summary>
        /// Status reports queued by OnNewStatus and drained by the watchdog; every access goes
        /// through a lock on this list.
        /// </summary>
        private List<CTaskNewStatusInfo> m_TaskNewStatusInfoArray = new List<CTaskNewStatusInfo>();

        /// <summary>
        /// Rebuilt from scratch on every watchdog pass and passed to m_OnCountRunningTasksChanged.
        /// </summary>
        protected CountTasksInfo m_CountTasksInfo = new CountTasksInfo();

        public bool m_bResetAll = false;
        public bool m_bIgnoreMeteredOderAusgeschaltet = false;

        private const string m_strDetailsAnzeigen = "Details anzeigen";
        private const string m_strDetailsVerbergen = "Details verbergen";

        /// <summary>
        /// Tasks that later tasks in m_Aktualisierungen must wait for; see CanStartTaskNow.
        /// </summary>
        public List<CDatenaktualisierungBase> m_WaitForDatenaktualisierungen = new List<CDatenaktualisierungBase>();


        public CAssistentSchritt_DatenaktualisierungBase (ObbeNex.AssistentBase.CAssistentMainPage _Parent, string _Kurzbezeichnung) : base (_Parent, _Kurzbezeichnung)
        {
            // Resets the shared download byte counter that UpdateShortHinweisLabel later shows as
            // the transferred amount.
            CDownloadImmediate.ResetLengthContentDatenDownload();
            // The watchdog ends with the page, also where the step never closes itself (the
            // credentials wizard's connection test); otherwise it holds a pool thread for good.
            if (_Parent != null)
                _Parent.CloseNowCompletedHandler += (s, e) => CancelWatchDog();
        }

        /// <summary>
        /// Builds the controls from top to bottom. The details list starts hidden, and
        /// OnCountRunningTasksChanged later toggles the visibility of the progress control and the
        /// cancel button.
        /// </summary>
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            m_ShortHinweisLabel = CCommon.CreateTextLabel("");
            m_ShortHinweisLabel.Margin = new Thickness(0, 10, 0, 10);
            Parent.Children.Add(m_ShortHinweisLabel);

            m_btnDetails = new CStartButton(m_strDetailsAnzeigen, OnClicked_BtnDetailsToggle, null);
            Parent.Children.Add(m_btnDetails.GetMainView());

            m_ListView = new MFListView<CAktualisierungInfoZeile> ();
            m_ListView.HorizontalOptions = LayoutOptions.FillAndExpand;
            m_ListView.VerticalOptions = LayoutOptions.FillAndExpand;
            m_ListView.BackgroundColor = MFColors.m_ColorWindowBackground;
            m_ListView.HasUnevenRows = false;
            // Row height is one and a half font sizes, cast down to an int; a font size of 14
            // gives 21.
            m_ListView.RowHeight = (int)(1.5 * CCommon.DefaultCtrlFontSize);
            m_ListView.ItemTemplate = CSimpleListEntry.CreateDataTemplate();
            m_ListView.IsVisible = false;
            Parent.Children.Add(m_ListView);

            m_ProgressControl = new CProgressControl(false, "Bitte warten...");
            Parent.Children.Add(m_ProgressControl.GetMainView());

            m_btnCancel = new CStartButton("Abbrechen", OnClicked_BtnCancel, null);
            Parent.Children.Add(m_btnCancel.GetMainView());

            // Transparent spacer one font size tall below the cancel button.
            Parent.Children.Add(new BoxView() { Color = Color.Transparent, HeightRequest = CCommon.DefaultCtrlFontSize });
        }

        /// <summary>
        /// Only tasks that are running or waiting to start are cancelled; finished tasks keep their
        /// state.
        /// </summary>
        public void DoCancelNow()
        {
            foreach (var aktualisieruing in m_Aktualisierungen)
            {
                if (aktualisieruing.IstRunningOderWartestellung())
                {
                    aktualisieruing.DoCancelNow();
                }
            }
        }

        protected virtual void OnClicked_BtnCancel ()
        {
            DoCancelNow();
        }

        /// <summary>
        /// Returns true for an empty task list, because the loop finds nothing to reject.
        /// </summary>
        protected bool AllesErfolgreich ()
        {
            foreach (var aktualisieruing in m_Aktualisierungen)
            {
                if (!aktualisieruing.IstErfolgreich())
                {
                    return false;
                }
            }
            return true;
        }

        public event EventHandler<CountTasksInfo> m_OnCountRunningTasksChanged;

        /// <summary>
        /// Raised on every watchdog pass, even when the counts have not changed. The UI is touched
        /// only when the cancel button's visibility has to flip, and the null checks skip this
        /// until AddContent has created the controls.
        /// </summary>
        private void OnCountRunningTasksChanged (CountTasksInfo CountInfo)
        {
            m_OnCountRunningTasksChanged?.Invoke(this, CountInfo);

            var bNewIsVisibleStateCancel = CountInfo.CountRunning > 0 || CountInfo.CountWartend > 0;

            if (m_ProgressControl != null && m_btnCancel != null && m_btnCancel.GetMainView().IsVisible != bNewIsVisibleStateCancel)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    m_btnCancel.GetMainView().IsVisible = bNewIsVisibleStateCancel;
                    m_ProgressControl.IsVisible = bNewIsVisibleStateCancel;
                });
            }
        }

        /// <summary>
        /// With this default of false, a step that has at least one task never closes itself unless
        /// a subclass overrides it.
        /// </summary>
        public virtual bool CanHide (CDatenaktualisierungBase Aktualisierung)
        {
            return false;
        }

        /// <summary>
        /// True only if every task can be hidden; an empty list also gives true.
        /// </summary>
        protected virtual bool CanCloseDatenaktualisierung ()
        {
            foreach (var Aktualisierung in m_Aktualisierungen)
            {
                if (!CanHide(Aktualisierung))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Once a connection test reports Abgeschlossen, every other connection test is cancelled
        /// and every other task takes its URL data from the finished test. This runs for each
        /// queued report of a connection test, so it can run more than once.
        /// </summary>
        protected virtual void OnVerbindungstestNewStatus (CDatenaktualisierung_VerbindungstestBase Verbindungstest)
        {
            if (Verbindungstest.m_Status == T_DatenaktualisierungStatus.Abgeschlossen)
            {
                foreach (var Aktualisierung in m_Aktualisierungen)
                {
                    if (Aktualisierung != Verbindungstest)
                    {
                        if (Aktualisierung is CDatenaktualisierung_VerbindungstestBase)
                        {
                            Aktualisierung.DoCancelNow();
                        }
                        else
                        {
                            Aktualisierung.SetUrlData(Verbindungstest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// May be called from any thread. It only queues the report, and the watchdog applies it
        /// later through SetTaskStatusNow.
        /// </summary>
        public void OnNewStatus (CTaskNewStatusInfo TaskNewStatusInfo)
        {
            lock (m_TaskNewStatusInfoArray)
            {
                m_TaskNewStatusInfoArray.Add(TaskNewStatusInfo);
            }
            Interlocked.Exchange(ref m_StatusModified, 1);
        }

        /// <summary>
        /// Only tasks that cannot be hidden add their rows, in the order of the task list.
        /// </summary>
        private void AddInfoZeilen (List<CAktualisierungInfoZeile> infoZeilen)
        {
            foreach (var Aktualisierung in m_Aktualisierungen)
            {
                if (!CanHide(Aktualisierung))
                {
                    Aktualisierung.AddInfoZeilen(infoZeilen);
                }
            }
        }

        /// <summary>
        /// Compares the two row lists position by position with IsEqual; lists of different length
        /// are unequal.
        /// </summary>
        private bool InfoZeilenEqual(List<CAktualisierungInfoZeile> InfoZeilen1, List<CAktualisierungInfoZeile> InfoZeilen2)
        {
            if (InfoZeilen1.Count != InfoZeilen2.Count)
            {
                return false;
            }
            for (int i = 0; i < InfoZeilen1.Count; i++)
            {
                var i1 = InfoZeilen1[i];
                var i2 = InfoZeilen2[i];
                if (!i1.IsEqual(i2))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the step by calling the parent's button handler with -1 on the main thread.
        /// </summary>
        protected virtual void OnCloseDatenaktualisierung ()
        {
            if (m_Parent != null)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    m_Parent.OnButtonClicked(-1);
                });
            }
        }

        public int CountAktualisierungen => m_Aktualisierungen.Count;

        /// <summary>
        /// Subclasses add their tasks here. The position of each task sets its rank for
        /// CanStartTaskNow.
        /// </summary>
        protected abstract void BuildAktualisierungen(List<CDatenaktualisierungBase> Array);

        /// <summary>
        /// Builds the list only while it is empty, so repeated calls add no duplicates.
        /// StartWatchDog does nothing while a watchdog task already exists.
        /// </summary>
        protected void BuildAktualisierungen()
        {
            if (m_Aktualisierungen.Count == 0)
            {
                lock (m_Aktualisierungen)
                {
                    BuildAktualisierungen(m_Aktualisierungen);
                }
            }
            StartWatchDog();
        }

        protected void StarteTasks ()
        {
            BuildAktualisierungen();
        }

        public override void OnFirstEnterPage()
        {
            StarteTasks();
            base.OnFirstEnterPage();
        }

        /// <summary>
        /// Goes through OnClicked_BtnCancel so that subclass overrides of the cancel handling also
        /// run when leaving backward.
        /// </summary>
        public override Task<CSuccessResult> OnLeaveBackward()
        {
            OnClicked_BtnCancel();
            return base.OnLeaveBackward();
        }
        public virtual CDatenaktualisierungBase GetDatenaktualisierung_Zugangsrecht ()
        {
            return null;
        }
        /// <summary>
        /// Subclasses return their connection tests. HabeErfolgreichenVerbindungstest iterates this
        /// list to choose the wording of error hints and to decide which errors are counted.
        /// </summary>
        public virtual List<CDatenaktualisierung_VerbindungstestBase> GetDatenaktualisierung_Verbindungstest ()
        {
            return null;
        }

        /// <summary>
        /// A task is blocked while any waited-for task that sits earlier in the list is still
        /// running or waiting. With list [A, B, C] and B waited for, C (index 2 &gt; 1) waits for
        /// B, while A and B itself may start. A waited-for task that is not in the list has index
        /// -1, so it blocks every task in the list.
        /// </summary>
        public virtual bool CanStartTaskNow (CDatenaktualisierungBase Aktualisierung)
        {
            foreach (var aktu in m_WaitForDatenaktualisierungen)
            {
                var Index1 = m_Aktualisierungen.IndexOf(aktu);
                if (m_Aktualisierungen.IndexOf(Aktualisierung) > Index1)
                {
                    // Abwärts-Abhängigkeit vorhanden
                    if (aktu.IstRunningOderWartestellung())
                    {
                        // Es warten noch aktive Tasks und Abwärts-Abhängigkeit besteht
                        return false;
                    }
                }

            }
            return true;
        }

        public virtual bool MitZugangsrecht()
        {
            return true;
        }

        /// <summary>
        /// Returning false skips the label and details-list updates in the watchdog, while counting
        /// and closing go on.
        /// </summary>
        public virtual bool IsForeground ()
        {
            return true;
        }

        /// <summary>
        /// True as soon as any connection test has succeeded.
        /// </summary>
        private bool HabeErfolgreichenVerbindungstest ()
        {
            var Verbindungstests = GetDatenaktualisierung_Verbindungstest();
            foreach (var Verbindungstest in Verbindungstests)
            {
                if (Verbindungstest.IstErfolgreich())
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// While tasks run or wait, the hint shows both counts and the transferred bytes; with 2
        /// running and 1 waiting it reads "laufende Prozesse: 2", then "wartende Prozesse: 1". Once
        /// nothing is left, errors are reported as a count only if some connection test succeeded;
        /// otherwise a connection failure is reported. Lines for tasks skipped because of a metered
        /// connection or because they are switched off are added after that.
        /// </summary>
        private void UpdateShortHinweisLabel(CountTasksInfo CountTasksInfo)
        {
            string Hinweis;
            if (CountTasksInfo.CountRunning + CountTasksInfo.CountWartend > 0)
            {
                long lLen = CDownloadImmediate.GetLengthContentDatenDownload();
                Hinweis = $"laufende Prozesse: {CountTasksInfo.CountRunning}\nwartende Prozesse: {CountTasksInfo.CountWartend}\nübertragen: {CFileHelper.GetFileSizeText(lLen)}";
            }
            else
            {
                
                if (CountTasksInfo.CountFehler > 0)
                {
                    if (HabeErfolgreichenVerbindungstest())
                    {
                        Hinweis = $"Beendet. Prozesse mit Fehlern: {CountTasksInfo.CountFehler}";
                    }
                    else
                    {
                        Hinweis = $"Verbindung zum Server fehlgeschlagen.";
                    }
                }
                else
                {
                    Hinweis = $"erfolgreich beendet.";
                }
                if (CountTasksInfo.CountMetered > 0 || CountTasksInfo.CountAusgeschaltet > 0)
                {
                    Hinweis += "\nProzesse nicht ausgeführt da";
                    if (CountTasksInfo.CountMetered > 0)
                    {
                        Hinweis += $"\nkostenpflichtige Verbindung: {CountTasksInfo.CountMetered}";
                    }
                    if (CountTasksInfo.CountAusgeschaltet > 0)
                    {
                        Hinweis += $"\ngenerell ausgeschaltet: {CountTasksInfo.CountAusgeschaltet}";
                    }
                }
            }
            if (string.IsNullOrEmpty(LastHinweisText) || !LastHinweisText.Equals(Hinweis))
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    m_ShortHinweisLabel.Text = Hinweis;
                });
            }
        }

        private int m_StatusModified = 0;

        private string LastHinweisText;

        /// <summary>
        /// Runs until cancelled or until the step closes. Cancellation throws
        /// OperationCanceledException, and the empty catch ends the loop quietly on this and on any
        /// other exception.
        /// </summary>
        private void WatchDog()
        {
            try
            {
                while (true)
                {
                    m_WatchDog_CancellationTokenSource.Token.ThrowIfCancellationRequested();

                    // Swaps the queued reports out under the lock, so callers of OnNewStatus are
                    // not blocked while the statuses are applied.
                    List<CTaskNewStatusInfo> NewStatusInfo = new List<CTaskNewStatusInfo>();
                    lock (m_TaskNewStatusInfoArray)
                    {
                        NewStatusInfo.AddRange(m_TaskNewStatusInfoArray);
                        m_TaskNewStatusInfoArray.Clear();
                    }
                    foreach (var NewInfo in NewStatusInfo)
                    {
                        // Statuses change here, on the watchdog thread, so m_Status stays steady
                        // within the rest of the pass.
                        NewInfo.SetTaskStatusNow();
                        if (NewInfo.m_DatenaktualisierungTask is CDatenaktualisierung_VerbindungstestBase)
                        {
                            OnVerbindungstestNewStatus(NewInfo.m_DatenaktualisierungTask as CDatenaktualisierung_VerbindungstestBase);
                        }
                    }


                    // Counts the running tasks before starting any, and each task that switches to
                    // InArbeit in this pass raises the count. If 1 task runs and the next one
                    // starts, the task after it receives 2.
                    int iCurrentRunningCount = 0;
                    foreach (var Task in m_Aktualisierungen)
                    {
                        if (Task.m_Status == T_DatenaktualisierungStatus.InArbeit)
                        {
                            iCurrentRunningCount++;
                        }
                    }

                    foreach (var Task in m_Aktualisierungen)
                    {
                        m_WatchDog_CancellationTokenSource.Token.ThrowIfCancellationRequested();

                        T_DatenaktualisierungStatus State = Task.m_Status;

                        Task.StarteTask(iCurrentRunningCount);

                        if (State != T_DatenaktualisierungStatus.InArbeit && Task.m_Status == T_DatenaktualisierungStatus.InArbeit)
                        {
                            iCurrentRunningCount++;
                        }

                    }
                    // Running and waiting tasks are always counted. Metered, switched-off and
                    // failed tasks are counted only if they cannot be hidden.
                    m_CountTasksInfo.Reset();
                    var bHabeErfolgreichenVerbindungstest = HabeErfolgreichenVerbindungstest();
                    foreach (var Task in m_Aktualisierungen)
                    {
                        var CanHide1 = CanHide(Task);
                        T_DatenaktualisierungStatus State = Task.m_Status;

                        if (State == T_DatenaktualisierungStatus.InArbeit)
                        {
                            m_CountTasksInfo.CountRunning++;
                        }
                        else if (State == T_DatenaktualisierungStatus.WarteAufStart)
                        {
                            m_CountTasksInfo.CountWartend++;
                        }
                        else if (!CanHide1 && State == T_DatenaktualisierungStatus.BeendetDaMetered)
                        {
                            m_CountTasksInfo.CountMetered++;
                        }
                        else if (!CanHide1 && State == T_DatenaktualisierungStatus.BeendetDaAusgeschaltet)
                        {
                            m_CountTasksInfo.CountAusgeschaltet++;
                        }
                        else if (!CanHide1 && State == T_DatenaktualisierungStatus.Fehler)
                        {
                            // A failed connection test is not counted as an error once another
                            // connection test has succeeded.
                            if (!bHabeErfolgreichenVerbindungstest || !(Task is CDatenaktualisierung_VerbindungstestBase))
                            {
                                m_CountTasksInfo.CountFehler++;
                            }
                        }
                    }

                    OnCountRunningTasksChanged(m_CountTasksInfo);

                    if (IsForeground())
                    {
                        UpdateShortHinweisLabel(m_CountTasksInfo);

                        // Rows are built only while the details list is shown, and ItemsSource is
                        // replaced only when the rows differ.
                        if (m_ListView.IsVisible)
                        {
                            List<CAktualisierungInfoZeile> InfoZeilen = new List<CAktualisierungInfoZeile>();
                            AddInfoZeilen(InfoZeilen);

                            if (!InfoZeilenEqual(m_InfoZeilen, InfoZeilen))
                            {
                                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                                {
                                    m_InfoZeilen = InfoZeilen;
                                    m_ListView.ItemsSource = InfoZeilen;
                                });
                            }
                        }
                    }


                    // Closes only when every task can be hidden and the parent is at step 0 or
                    // absent. The watchdog is cancelled before the close is posted, and break ends
                    // the loop.
                    if (CanCloseDatenaktualisierung())
                    {
                        if (m_Parent == null || m_Parent.m_CurrentSchritt == 0)
                        {
                            CancelWatchDog();
                            OnCloseDatenaktualisierung();
                            break;
                        }
                    }
                    // A cancellable 250 ms pause; cancellation throws here and ends the loop
                    // through the catch.
                    Task.Delay(250).Wait(m_WatchDog_CancellationTokenSource.Token);
                }
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Creates the task once and starts it from a one-shot 250 ms timer, since the callback
        /// returns false. If CancelWatchDog clears the field before the timer fires, the ?. means
        /// nothing is started.
        /// </summary>
        private void StartWatchDog()
        {
            if (m_TaskWatchDog == null)
            {
                m_WatchDog_CancellationTokenSource = new CancellationTokenSource();
                m_TaskWatchDog = new Task(WatchDog, m_WatchDog_CancellationTokenSource.Token);
                Xamarin.Forms.Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>
                {
                    m_TaskWatchDog?.Start();
                    /* true to continue the timer, false to stop it.*/
                    return false;
                });
            }
        }

        /// <summary>
        /// Cancels the running loop and drops the task reference, so a pending start timer finds
        /// null and a later StartWatchDog creates a new task and token source.
        /// </summary>
        private void CancelWatchDog()
        {
            if (m_WatchDog_CancellationTokenSource != null)
            {
                m_WatchDog_CancellationTokenSource.Cancel();
            }
            m_TaskWatchDog = null;
        }

        private void OnClicked_BtnDetailsToggle ()
        {
            bool bListViewIsVisible = m_ListView.IsVisible;
            if (!bListViewIsVisible)
            {
                // Demnächst sichtbar gesetzt -> ItemSource bereits jetzt setzen -> sonst zeigt die ListView nichts an.
                var InfoZeilen = new List<CAktualisierungInfoZeile>();
                AddInfoZeilen(InfoZeilen);
                m_InfoZeilen = InfoZeilen;
                m_ListView.ItemsSource = InfoZeilen;
            }
            m_ListView.IsVisible = !bListViewIsVisible;
            // When the list was visible, the button now reads "Details anzeigen" again; otherwise
            // it reads "Details verbergen".
            m_btnDetails.m_Bezeichnung = bListViewIsVisible ? m_strDetailsAnzeigen : m_strDetailsVerbergen;
        }
    }
}
