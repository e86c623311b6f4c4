using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Seite mit einem mehrzeiligen Textfeld und OK/Abbrechen. OK ruft OnUpdateData (Übernahme des
    /// Textes in der abgeleiteten Klasse) und schließt die Seite bei Erfolg.
    /// </summary>
    public class PageTextEditor : CBaseView
    {
        protected CMyEditorMantel m_Editor;
        protected PageOkCancelHelper m_OkCancelHelper;

        public PageTextEditor(string _Text)
        {
            string Original = _Text ?? "";
            m_Editor = CCommon.CreateMyEditor(Original);
            // Verglichen wird mit dem Ausgangstext, da PrepareForAddContent den Text kurz leert und wieder setzt.
            m_Editor.AddTextChanged((o, e) => m_OkCancelHelper.SetModified(m_Editor.GetText() != Original));
            m_OkCancelHelper = new PageOkCancelHelper(this, new PageOkCancelHelper.T_OnUpdateDataFct(OnUpdateData));
        }

        public override string GetPageSubTitle()
        {
            return "Text bearbeiten";
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            m_Editor.PrepareForAddContent();
            Parent.Children.Add(m_Editor.GetView());
        }

        protected virtual Task<CSuccessResult> OnUpdateData()
        {
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
