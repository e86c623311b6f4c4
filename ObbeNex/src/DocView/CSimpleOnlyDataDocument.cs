/*
 * Base for a document kept in one fixed data file, named from m_DataFilename and m_Extension. The
 * parameterless open, save and file methods all build that name and forward to the filename-taking
 * base versions. It has no view or new-document assistant of its own, since both return null here.
 * LoadDocumentAndOpenView checks access and, if access is denied, shows a notice on the main
 * thread. Otherwise it opens the existing file or starts a page from CreateView.
 */
using System;
using ObbeNex.Base;
using System.Threading.Tasks;
using Acr.IO;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
    public abstract class CSimpleOnlyDataDocument : CDocument
    {
        public string m_Extension;
        public string m_BasePath;
        public string m_DataFilename;
        public CSimpleOnlyDataDocument(string _Extension, string _BasePath, string _DataFilename)
        {
            m_Extension = _Extension;
            m_BasePath = _BasePath;
            m_DataFilename = _DataFilename;
        }

        public override CView CreateView()
        {
            return null;
        }

        public override string GetProjektFilesBasePath()
        {
            return m_BasePath;
        }

        public override string GetProjektFilesExtension()
        {
            return m_Extension;
        }

        protected override AssistentBase.CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
        {
            return null;
        }

        string GetDataFilename()
        {
            // E.g. m_DataFilename "daten" with m_Extension "xml" gives "daten.xml".
            return m_DataFilename + "." + m_Extension;
        }
        public bool FileExists()
        {
            return FileExists(GetDataFilename());
        }
        /// <summary>
        /// These members use new, not override, so a call through a CDocument reference reaches the
        /// base version and not this fixed-name one.
        /// </summary>
        public new async Task<CSuccessResult> OnOpenDocument()
        {
            return await OnOpenDocument(GetDataFilename());
        }
        public new async Task<CSuccessResult> OnSaveDocument()
        {
            return await base.OnSaveDocument(GetDataFilename());
        }
        public new CSuccessResult OnSaveDocumentNow()
        {
            return base.OnSaveDocumentNow(GetDataFilename());
        }
        public virtual new CSuccessResult OnOpenDocumentNow()
        {
            return base.OnOpenDocumentNow(GetDataFilename());
        }
        public new IFile GetFile()
        {
            return GetFile(GetDataFilename());
        }
        public void LoadDocumentAndOpenView(Pages.PageBaseWithProgress Parent)
        {
            if (!HabeZugangsrecht())
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => { await Parent.DisplayAlert("Information", "Kein Zugang zu " + GetProjektTitle(), "OK"); });
            } else
            {
                IFile file = GetFile();
                // A null file, or one that does not exist yet, leads to a page from CreateView
                // instead of opening.
                if (file != null && file.Exists)
                {
                    OpenDocument(Parent, file);
                }
                else
                {
                    Parent.StartNewPage(CreateView(), true);
                }
            }
        }
    }
}
