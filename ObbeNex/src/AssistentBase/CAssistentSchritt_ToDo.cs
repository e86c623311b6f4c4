using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentSchritt_ToDo : CAssistentSchritt
    {
        private Label? m_Lbl = null;
        public CAssistentSchritt_ToDo(CAssistentMainPage _Parent, string _Kurzbezeichnung) : base(_Parent, _Kurzbezeichnung)
        {
        }
        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            // Created once, then reused whenever content is added.
            m_Lbl = CCommon.CreateLabel("ToDo");
        }
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            Parent.Children.Add(m_Lbl);
        }
    }
}
