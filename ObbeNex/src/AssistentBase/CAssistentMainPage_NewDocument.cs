/*
 * Assistant that creates a new document through one step for project name and the BV fields. On
 * finishing, the document initializes itself from this assistant and is then saved under the
 * project name plus its project-file extension, blocking until the save completes. Closing opens
 * the document's view and removes the assistant from navigation.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentMainPage_NewDocument : CAssistentMainPage
    {
        private CDocument m_Doc;
        public CAssistentSchritt_NewDocument_ProjektNameUndBV m_PrjName;

        public CAssistentMainPage_NewDocument(CDocument _Doc)
        {
            m_Doc = _Doc;

            m_PrjName = new CAssistentSchritt_NewDocument_ProjektNameUndBV(m_Doc, this);
            m_Schritte.Add(m_PrjName);
        }

        /// <summary>
        /// Virtual so a subclass can supply the project name from another step.
        /// </summary>
        protected virtual CProjektNameDataBase GetProjektNameDataBase()
        {
            return m_PrjName.m_ProjektNameData;
        }

        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            var Help = m_Doc.InitDataFromNewAssistent_CanBlock(this);
            if (CSuccessResult.Success(Help) == false) { return Help; }

            // For example, m_Text "A" and extension "ext" give "A.ext".
            string ProjektFile = GetProjektNameDataBase().m_Text + "." + m_Doc.GetProjektFilesExtension();
            var task = m_Doc.OnSaveDocument(ProjektFile);
            task.Wait();
            
            return task.Result;
        }

        protected async override Task OnCloseAssistent()
        {
            await this.StartNewPage(m_Doc.CreateView(), true);
            // Removed after the view is pushed, so going back from the view does not return to the
            // assistant.
            Navigation.RemovePage(this);
        }
    }
}
