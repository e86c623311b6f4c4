/*
 * Drives a step-by-step assistant page that shows an ordered list of steps one at a time inside a
 * shared StackLayout. The back and forward toolbar buttons and the Android back button all route
 * into OnButtonClicked. Navigation asks the current step whether it may be left and skips steps
 * that report themselves invisible. Moving before the first step cancels the assistant and closes
 * the page. Moving past the last step runs a completion check on a worker thread. m_Schritte must
 * be filled before AddContent runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.Pages;

namespace ObbeNex.AssistentBase
{
    public class CAssistentMainPage : PageBaseWithProgress
    {
        /// <summary>
        /// Back and forward buttons; their commands call OnButtonClicked with -1 or +1.
        /// </summary>
        protected CShortcutImage m_ButtonLast, m_ButtonNext;


        /// <summary>
        /// Shared container whose children are replaced by the current step's content on every step
        /// change.
        /// </summary>
        protected StackLayout m_SchrittContent;

        /// <summary>
        /// Index into m_Schritte. It can pass -1 (before the first step) or Count (after the last)
        /// inside OnButtonClicked, which then cancels or finishes instead of showing a step.
        /// </summary>
        public int m_CurrentSchritt;
        public CAssistentSchritt m_CurrentAssistentSchritt;

        protected string m_LabelSchritt_MainText = "";
        protected string m_LabelSchritt_SubText = "";

        /// <summary>
        /// Steps in navigation order; ShowCurrentSchritt indexes this with m_CurrentSchritt, so it
        /// must hold at least one step before AddContent runs.
        /// </summary>
        public List<CAssistentSchritt> m_Schritte = new List<CAssistentSchritt>();

        public delegate void T_ShowSuccessToast(CSuccessResult Result);
        /// <summary>
        /// When set, it replaces the virtual ShowSuccessToast after a successful finish.
        /// </summary>
        public T_ShowSuccessToast m_ShowSuccessToast = null;


        public CAssistentMainPage() : base()
        {
            m_bHasToolbarOben = true;

            m_ButtonLast = CCommon.CreateShortcutImage("links.png", (Command)null);
            m_ButtonLast.Command = new Command(() => OnButtonClicked(-1));
            m_ButtonNext = CCommon.CreateShortcutImage("rechts.png", (Command)null);
            m_ButtonNext.Command = new Command(() => OnButtonClicked(1));



            m_ToolbarOben.AddShortcut(m_ButtonLast);
            m_ToolbarOben.AddRightShortcut(m_ButtonNext);




            m_SchrittContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };




        }

        /// <summary>
        /// True when the step lies at most one position after the current one, so passed, current
        /// and next steps qualify. With current 2, a step at index 3 gives true and one at 4 gives
        /// false. A step not in the list has index -1 and counts as passed.
        /// </summary>
        public bool IstVergangenheitOderNextCurrentPage(CAssistentSchritt Schritt)
        {
            int _index = m_Schritte.IndexOf(Schritt);
            return m_CurrentSchritt >= _index - 1;
        }





        /// <summary>
        /// Forward moves ask the step's CanLeave and backward moves its OnLeaveBackward. A failed
        /// result reaches OnCannotLeave only when it is null or carries a message, so a step can
        /// refuse silently by failing with an empty Fehlermeldung.
        /// </summary>
        public virtual async Task<bool> CanLeave(int Incr)
        {
            CSuccessResult Result;
            if (Incr > 0)
            {
                Result = await m_CurrentAssistentSchritt.CanLeave();
            }
            else
            {
                Result = await m_CurrentAssistentSchritt.OnLeaveBackward();
            }

            if (CSuccessResult.Success(Result))
            {
                return true;
            }



            if (Result == null || !string.IsNullOrEmpty(Result.Fehlermeldung))
            {
                await m_CurrentAssistentSchritt.OnCannotLeave(CSuccessResult.GetFehlermeldung(Result));
            }



            return false;

        }



        /// <summary>
        /// Hook run when back navigation steps before the first visible step, just before the page
        /// closes; it is empty here.
        /// </summary>
        protected virtual void OnAssistentCancelled()
        {

        }

        /// <summary>
        /// Runs the guards, then the leave check, then a loop that moves by Incr past invisible
        /// steps. MightEnterAsNext is called on every step the loop reaches, visible or not.
        /// Example: with steps A, B (hidden) and C, current 0 and Incr +1, the loop visits B and
        /// stops at C. Needs m_CurrentAssistentSchritt to have been set by ShowCurrentSchritt.
        /// </summary>
        public async void OnButtonClicked(int Incr)
        {

            int LastCurrentSchritt = m_CurrentSchritt;

            if (Incr < 0 && m_CurrentSchritt < 0)
            {
                return;
            }

            if (Incr > 0 && m_CurrentSchritt >= m_Schritte.Count)
            {
                return;
            }

            if (!await CanLeave(Incr))
            {
                return;
            }

            // Reached only after the leave check succeeded, so a refused move leaves the step
            // untouched.
            m_CurrentAssistentSchritt.OnPreLeaved();

            do
            {
                m_CurrentSchritt += Incr;

                if (m_CurrentSchritt < 0)
                {
                    break;
                }

                if (m_CurrentSchritt >= m_Schritte.Count)
                {
                    break;
                }


                CAssistentSchritt Schritt = m_Schritte[m_CurrentSchritt];

                Schritt.MightEnterAsNext(Incr);



            } while (!(m_Schritte[m_CurrentSchritt].IsVisible()));

            if (m_CurrentSchritt < 0)
            {
                // assistent cancelled
                OnAssistentCancelled();
                await CloseNow();
                return;
            }

            if (m_CurrentSchritt >= m_Schritte.Count)
            {
                // The index is restored first, so after a failed completion the page stays on the
                // last step and navigation keeps working.
                m_CurrentSchritt = LastCurrentSchritt;

                ShowProgress();
                CSuccessResult Result = null;

                // OnDoneAssistent_CanBlock runs on a worker thread while the progress view is
                // shown.
                await Task.Run(() =>
                {



                    Result = OnDoneAssistent_CanBlock();
                });
                if (CSuccessResult.Success(Result))
                {
                    await OnCloseAssistent();

                    if (m_ShowSuccessToast != null)
                    {
                        m_ShowSuccessToast(Result);
                    }
                    else
                    {
                        ShowSuccessToast(Result);
                    }
                }
                else
                {
                    await CSuccessResult.ShowFehlermeldung(Result, this);

                    // Pairs with the ShowProgress call above, after the error message has been
                    // shown.
                    ShowData();
                }


            }
            else
            {
                ShowCurrentSchritt(IstHorizontaleAusrichtung());
            }



        }


        protected virtual void ShowSuccessToast(CSuccessResult Result)
        {
            CSuccessResult.ShowSuccessToast(Result);
        }
        protected virtual async Task OnCloseAssistent()
        {
            await CloseNow();

        }

        protected virtual CSuccessResult OnDoneAssistent_CanBlock()
        {

            return CSuccessResult.OK();
        }

        /// <summary>
        /// Delegates to the current step; returns false before any step has been shown.
        /// </summary>
        protected override bool BehandleOrientationChange()
        {
            if (m_CurrentAssistentSchritt == null)
            {
                return false;
            }
            return m_CurrentAssistentSchritt.BehandleOrientationChange();

        }

        /// <summary>
        /// On a step's first visit, background preparation runs before OnFirstEnterPage, and its
        /// data is loaded after its content is built. Later visits only call OnReEnter. The counter
        /// counts only visible steps: with A, B (hidden) and C and current index 2, AktStage is 1
        /// and the sub title reads 2/2.
        /// </summary>
        async void ShowCurrentSchritt(bool bIsHoriz)
        {
            m_CurrentAssistentSchritt = m_Schritte[m_CurrentSchritt];

            bool bFirstEnterPage = m_CurrentAssistentSchritt.m_bFirstEnterPage;

            if (bFirstEnterPage)
            {
                await DoFirstEnterPageBkProcessing();

                m_CurrentAssistentSchritt.OnFirstEnterPage();
            }

            m_ButtonLast.SetShortcutImage((m_CurrentSchritt > 0 ? "links.png" : "links.png"));


            int AnzahlStages = 0;
            int AktStage = 0;
            for (int i = 0; i < m_Schritte.Count(); i++)
            {
                if (m_Schritte[i].IsVisible())
                {
                    AnzahlStages++;
                    if (i < m_CurrentSchritt)
                    {
                        AktStage++;
                    }
                }

            }

            m_LabelSchritt_MainText = m_CurrentAssistentSchritt.GetKurzbezeichnung();

            // With a single step the sub title keeps its previous value, which is empty by
            // default.
            if (m_Schritte.Count > 1)
            {
                m_LabelSchritt_SubText = string.Format("{0}/{1}", AktStage + 1, AnzahlStages);
            }


            m_SchrittContent.Children.Clear();



            m_CurrentAssistentSchritt.AddContent(bIsHoriz, m_SchrittContent);


            View vwFocus = m_CurrentAssistentSchritt.GetFocusViewOnAppearing();
            if (vwFocus != null)
            {
                // Focus is set once after 250 ms, once the new content is in place; returning
                // false stops the timer.
                Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>
                {
                    vwFocus.Focus();
                    return false;
                });
            }

            if (bFirstEnterPage)
            {

                await UpdateCurrentSchrittData();
            }
            else
            {
                m_CurrentAssistentSchritt.OnReEnter();

            }


            UpdateTitle();

        }

        /// <summary>
        /// Runs the step's FirstEnterPageBkProcessing on a worker thread with the progress view
        /// shown, but only when the step asks for it.
        /// </summary>
        public virtual async Task DoFirstEnterPageBkProcessing()
        {

            if (m_CurrentAssistentSchritt.NeedsFirstEnterPageBkProcessing())
            {

                ShowProgress();
                await Task.Run(() =>
                {
                    m_CurrentAssistentSchritt.FirstEnterPageBkProcessing();
                });
                ShowData();
            }


        }


        /// <summary>
        /// Optionally loads the step's data on a worker thread, then updates its UI on the calling
        /// thread. ShowData runs even when no background work was needed.
        /// </summary>
        public async Task UpdateCurrentSchrittData()
        {

            if (m_CurrentAssistentSchritt.NeedsDataProcessingInBackground())
            {
                ShowProgress();
                await Task.Run(() =>
                {
                    m_CurrentAssistentSchritt.InitDataBk();
                });



            }

            m_CurrentAssistentSchritt.UpdateUI();
            ShowData();
        }

        /// <summary>
        /// Adds the shared step container and shows the step at m_CurrentSchritt, which starts at
        /// 0.
        /// </summary>
        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            Parent.Children.Add(m_SchrittContent);
            ShowCurrentSchritt(bIsHoriz);
        }








        /// <summary>
        /// Hardware back acts like the back button, so on the first visible step it cancels and
        /// closes the assistant.
        /// </summary>
        protected override void OnAndroidBackButtonPressed()
        {
            OnButtonClicked(-1);

        }




        /// <summary>
        /// Title and sub title are the current step's short name and the visible-step counter, both
        /// set in ShowCurrentSchritt.
        /// </summary>
        public override string GetPageTitle()
        {
            return m_LabelSchritt_MainText;
        }

        public override string GetPageSubTitle()
        {
            return m_LabelSchritt_SubText;
        }
    }

}
