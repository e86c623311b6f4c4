/*
 * Base for steps built as a vertical list of dialog frames inside a scroll view. Help readers from
 * GetHelp are loaded in background processing, before the UI exists. OnFirstEnterPage then
 * combines the subclass's frames from GetContentList with one text frame per loaded help reader,
 * or a single error frame if loading failed. Each frame becomes its own auto-height row in a
 * one-column grid. Help frames are remembered per reader so SetHelpVisibility can show or hide
 * them later.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public abstract class CAssistentSchritt_BaseDialog : CAssistentSchritt
    {
        /// <summary>
        /// Filled only in OnFirstEnterPage after a successful help load; any reader without an
        /// entry has no frame.
        /// </summary>
        Dictionary<CDlgHelpReader, CDialogFrame> m_HelpFrames = new Dictionary<CDlgHelpReader, CDialogFrame>();
        private CDlgHelpReader[] m_HelpArray;
        /// <summary>
        /// Holds the result of the last reader loaded; after a failure this is the failing reader's
        /// result.
        /// </summary>
        private CSuccessResult m_HelpArray_ReadSuccess;

        private ScrollView m_ScrollView;

        public CAssistentSchritt_BaseDialog(CAssistentMainPage _Parent, string _Name) : base(_Parent, _Name)
        {
        }

        protected void SetHelpVisibility(CDlgHelpReader Help, bool bIsVisible)
        {
            if (m_HelpFrames.TryGetValue(Help, out CDialogFrame HelpFrame))
            {
                HelpFrame.IsVisible = bIsVisible;
            }
            else
            {
                // Asserts when the reader has no frame, for example because loading failed or
                // OnFirstEnterPage has not run yet.
                CObject.ASSERT(false);
            }
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            List<CDialogFrame> Con = new List<CDialogFrame>();
            this.GetContentList(Con);

            // Still null when GetHelp returned null or background processing never ran, and then
            // no help or error frame is added.
            if (this.m_HelpArray != null)
            {
                if (CSuccessResult.Success(m_HelpArray_ReadSuccess))
                {
                    foreach (CDlgHelpReader temp in m_HelpArray)
                    {
                        CDialogFrame_SimpleText Frame = new CDialogFrame_SimpleText(temp.m_Title, temp.GetText(m_HelpArray_ReadSuccess));
                        m_HelpFrames[temp] = Frame;
                        Con.Add(Frame);
                    }
                }
                else
                {
                    // On a load failure a single error frame with the failure message replaces all
                    // help frames.
                    Con.Add(new CDialogFrame_SimpleText("Fehler", "Hilfetext konnte nicht geladen werden.\n" + CSuccessResult.GetFehlermeldung(m_HelpArray_ReadSuccess)));
                }
            }

            Grid temp1 = new Grid();
            // One star-width column; for example, two content frames and one help frame produce
            // rows 0, 1 and 2, each sized to its frame.
            temp1.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });

            for (int i = 0; i < Con.Count; i++)
            {
                temp1.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                CDialogFrame temp2 = Con[i];

                View temp3 = temp2.CreateMainView();
                temp1.Children.Add(temp3, 0, i);
            }

            this.m_ScrollView = new ScrollView() { Content = temp1 };
        }

        protected abstract void GetContentList(List<CDialogFrame> content);

        protected virtual void UpdateControls()
        {
        }

        protected virtual CDlgHelpReader[] GetHelp()
        {
            return null;
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            Parent.Children.Add(this.m_ScrollView);

            // UpdateControls runs after the scroll view is attached, so subclasses can adjust
            // controls that are already on the page.
            this.UpdateControls();
        }

        public override bool NeedsFirstEnterPageBkProcessing()
        {
            if (base.NeedsFirstEnterPageBkProcessing() == true)
            {
                return true;
            }
            // True only while help has not yet been fetched and GetHelp supplies readers.
            return (this.m_HelpArray == null && this.GetHelp() != null);
        }
        public override void FirstEnterPageBkProcessing()
        {
            base.FirstEnterPageBkProcessing();

            // The null check means a second call does not fetch or load the help again.
            if (this.m_HelpArray == null)
            {
                this.m_HelpArray = this.GetHelp();
                if (this.m_HelpArray != null)
                {
                    foreach (CDlgHelpReader temp2 in this.m_HelpArray)
                    {
                        System.Threading.Tasks.Task<CSuccessResult> Task = temp2.LadeDaten();
                        // Each reader is loaded synchronously in turn; loading stops at the first
                        // failure, and later readers stay unloaded.
                        Task.Wait();
                        m_HelpArray_ReadSuccess = Task.Result;

                        if (CSuccessResult.Success(m_HelpArray_ReadSuccess) == false)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}
