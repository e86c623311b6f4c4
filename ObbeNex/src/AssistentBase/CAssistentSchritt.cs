/*
 * Base for one step of an assistant page. It holds the parent page and a short label, and defines
 * the hooks the page calls: building content, first-enter and background processing, visibility,
 * leave validation and orientation handling. Every hook has a permissive or no-op default except
 * AddContent, which each step must implement.
 */
using ObbeNex.Base;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public abstract class CAssistentSchritt
    {
        public CAssistentMainPage m_Parent;
        public string m_Schritt_Kurzbezeichnung { get; set; }
        /// <summary>
        /// Starts true and is cleared by the base OnFirstEnterPage, so overrides must call base for
        /// the flag to change.
        /// </summary>
        public bool m_bFirstEnterPage = true;
        public CAssistentSchritt(CAssistentMainPage _Parent, string _Kurzbezeichnung)
        {
            m_Schritt_Kurzbezeichnung = _Kurzbezeichnung;
            m_Parent = _Parent;
        }

        public abstract void AddContent(bool bIsHorizontal, StackLayout Parent);
        public virtual string GetKurzbezeichnung()
        {
            return m_Schritt_Kurzbezeichnung;
        }
        public virtual void OnFirstEnterPage()
        {
            this.m_bFirstEnterPage = false;
        }

        public virtual bool NeedsDataProcessingInBackground()
        {
            return false;
        }

        public virtual void InitDataBk()
        {
        }

        public virtual bool NeedsFirstEnterPageBkProcessing()
        {
            return false;
        }
        public virtual void FirstEnterPageBkProcessing()
        {
        }

        public virtual void OnReEnter()
        {
        }

        public virtual void UpdateUI()
        {
        }

        public virtual void MightEnterAsNext(int Incr)
        {
        }

        public virtual bool IsVisible()
        {
            return true;
        }

        public virtual void OnPreLeaved()
        {
        }
        /// <summary>
        /// Default lets the step be left; overrides return an error result to keep the user on this
        /// step.
        /// </summary>
        public virtual Task<CSuccessResult> CanLeave()
        {
            return Task.FromResult(CSuccessResult.OK());
        }

        public virtual Task<CSuccessResult> OnLeaveBackward()
        {
            return Task.FromResult(CSuccessResult.OK());
        }

        protected void GotoNextPage()
        {
            // Asks the parent to move forward by one step, as if the next button had been pressed.
            this.m_Parent.OnButtonClicked(1);
        }

        public virtual bool BehandleOrientationChange()
        {
            return false;
        }

        public Label GetUeberschriftLabel()
        {
            return this.m_Parent.GetUeberschriftLabel();
        }

        public virtual View GetFocusViewOnAppearing()
        {
            return null;
        }

        /// <summary>
        /// Shows the error message in an alert on the parent page with a single OK button.
        /// </summary>
        public virtual Task OnCannotLeave(string Fehlermeldung)
        {
            return m_Parent.DisplayAlert("Achtung", Fehlermeldung, "OK");
        }

    }
}
