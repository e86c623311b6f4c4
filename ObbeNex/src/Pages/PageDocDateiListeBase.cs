/*
 * Binds the file list to one document type. A single template document, created by CreateDocument
 * on first use, provides the folder and extension, and each opened file gets a new document. Four
 * selection modes are registered: open, rename, remove and info. The remove and rename modes call
 * back into this page's private Remove and Rename.
 */
using Acr.IO;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;

namespace ObbeNex.Pages
{
    public abstract class PageDocDateiListeBase<T_DocClass> : PageDateiListeBase
        where T_DocClass : CDocument
    {
        /// <summary>
        /// Created on the first GetTemplate call and reused afterwards, so folder and extension
        /// lookups share one instance.
        /// </summary>
        private CDocument _pTemplate;

        protected abstract T_DocClass CreateDocument();

        protected override CDocument GetTemplate()
        {
            if (_pTemplate == null)
            {
                _pTemplate = CreateDocument();
            }

            return _pTemplate;
        }

        protected override void InitVerfuegbareListenActions()
        {
            m_VerfuegbareListenActions.Add(new CListViewListenModus_Open(this));
            m_VerfuegbareListenActions.Add(new CListViewListenModus_Rename(this));
            m_VerfuegbareListenActions.Add(new CListViewListenModus_Remove(this));
            m_VerfuegbareListenActions.Add(new CListViewListenModus_FileInfo(this));
        }

        protected class CListViewListenModus_Remove : CListViewListenModus_DateiListe
        {
            protected PageDocDateiListeBase<T_DocClass> m_DocParent;

            public CListViewListenModus_Remove(PageDocDateiListeBase<T_DocClass> _Parent) :
                base(_Parent, "Löschen")
            {
                m_DocParent = _Parent;
            }

            public override void OnSelectItem(CListViewItemFile Item)
            {
                m_DocParent.Remove(Item);
            }
        }

        protected class CListViewListenModus_Rename : CListViewListenModus_DateiListe
        {
            protected PageDocDateiListeBase<T_DocClass> m_DocParent;

            public CListViewListenModus_Rename(PageDocDateiListeBase<T_DocClass> _Parent) :
                base(_Parent, "Umbenennen")
            {
                m_DocParent = _Parent;
            }

            public override void OnSelectItem(CListViewItemFile Item)
            {
                m_DocParent.Rename(Item);
            }
        }

        /// <summary>
        /// Each opened file gets a new document from CreateDocument, not the template instance.
        /// </summary>
        protected override void OpenDocumentFile(IFile FileItem)
        {
            var Doc = CreateDocument();
            Doc.OpenDocument(this, FileItem);
        }


        /// <summary>
        /// Stops if the user declines. After confirmation, a delete error is shown as an alert and
        /// the list reloads either way.
        /// </summary>
        private async void Remove(CListViewItemFile Item)
        {
            if (!(await Item.AskForDelete(this)))
            {
                return;
            }

            ShowProgress();

            try
            {
                Item.DeleteOhneAbfrage();
            }
            catch (System.Exception Ex)
            {
                await DisplayAlert("Achtung", Ex.Message, "OK");
            }

            await Reload();
        }

        private async void Rename(CListViewItemFile Item)
        {
            // Renaming runs in a separate assistant page that is given the template and the entry.
            await StartNewPage(new CAssistentMainPage_DirOrFileUmbenennen(GetTemplate(), Item), true);
        }
    }
}
