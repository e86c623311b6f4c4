/*
 * Step with a label and two text entries for m_BV1 and m_BV2. The controls are created from the
 * stored values on first enter, and the entries' text is copied back into those properties only
 * when the step is asked whether it may be left.
 */
using ObbeNex.Base;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace ObbeNex.AssistentBase
{
    public class CAssistentSchritt_BV : CAssistentSchritt
    {
        public string m_BV1 { get; set; }
        public string m_BV2 { get; set; }

        protected Label m_LblBV;

        protected Entry m_EntryBV1;
        protected Entry m_EntryBV2;

        public CAssistentSchritt_BV(CAssistentMainPage _Parent) : base(_Parent, "BV")
        {
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
            m_LblBV = CCommon.CreateLabel("BV:");
            m_EntryBV1 = CCommon.CreateEntry(m_BV1);
            m_EntryBV2 = CCommon.CreateEntry(m_BV2);
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            Parent.Children.Add(m_LblBV);
            Parent.Children.Add(m_EntryBV1);
            Parent.Children.Add(m_EntryBV2);
        }

        public override Task<CSuccessResult> CanLeave()
        {
            // Copies both entries before calling base, so the stored values match the screen
            // whenever leaving is checked.
            m_BV1 = m_EntryBV1.Text;
            m_BV2 = m_EntryBV2.Text;

            return base.CanLeave();
        }

        /// <summary>
        /// Focus goes to the first entry when the page appears.
        /// </summary>
        public override View GetFocusViewOnAppearing()
        {
            return this.m_EntryBV1;
        }
    }
}
