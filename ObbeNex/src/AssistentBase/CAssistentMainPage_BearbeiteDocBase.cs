/*
 * Base for assistants that edit an existing document. When the assistant finishes, it asks the
 * overridable DataHasChanged whether anything changed; if so, it runs UpdateData_CanBlock and
 * marks the document modified only when that succeeds. Loading runs each step's first-enter
 * background processing where the step requests it. After loading, every step gets
 * OnFirstEnterPage and AddContent, so its controls exist early.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentMainPage_BearbeiteDocBase : CAssistentMainPage
    {
        private CDocument m_Doc;

        public CAssistentMainPage_BearbeiteDocBase(CDocument _Doc)
        {
            m_Doc = _Doc;
        }

        protected virtual bool DataHasChanged()
        {
            return true;
        }

        protected virtual CSuccessResult UpdateData_CanBlock()
        {
            return CSuccessResult.OK();
        }

        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            // With the default DataHasChanged returning true the update always runs; an override
            // returning false finishes with OK and leaves the modified flag untouched.
            if (DataHasChanged() == false)
            {
                return CSuccessResult.OK();
            }

            CSuccessResult Erg1 = UpdateData_CanBlock();
            if (CSuccessResult.Success(Erg1) == false)
            {
                return Erg1;
            }

            // Reached only after a successful update, so a failed update returns its error without
            // marking the document modified.
            this.m_Doc.SetModified(true);
            return CSuccessResult.OK();
        }

        protected override void LadeDaten_CanBlock()
        {
            base.LadeDaten_CanBlock();

            foreach (CAssistentSchritt temp in this.m_Schritte)
            {
                if (temp.NeedsFirstEnterPageBkProcessing())
                {
                    temp.FirstEnterPageBkProcessing();
                }
            }
        }

        protected override void AfterLoadData_UITask()
        {
            base.AfterLoadData_UITask();

            foreach (CAssistentSchritt temp in this.m_Schritte)
            {
                temp.OnFirstEnterPage();

                StackLayout layout = new StackLayout();
                temp.AddContent(false, layout);
            }
        }
    }
}
