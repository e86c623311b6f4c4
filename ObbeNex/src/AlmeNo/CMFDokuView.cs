/*
 * Tabbed view for the photo-documentation document, with one tab listing its items. It implements
 * the item click handler used by the list cells. An image click opens a page showing the item's
 * Base64 image, and a sound click is handed to the item itself. Text and option clicks do nothing,
 * and HasOptions returns false, so cells get no option button.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Pages;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.AlmeNo
{
    class CMFDokuView : CView_TabBase, IFotoDokuClicked
    {
        internal CMFDokuDoc m_AlmeNoDoc = null;
        private CTabHeaderCtrlItem_AlmeNoItem m_TabAlmeNoItem = null;

        public CMFDokuView(CMFDokuDoc _Doc) : base(_Doc)
        {
            m_AlmeNoDoc = _Doc;
        }

        /// <summary>
        /// Pending image loads are cancelled before the base class closes the page.
        /// </summary>
        public override System.Threading.Tasks.Task OnPageSchliessen()
        {
            CActiveImageWithZoomTasks.CancelImageLoading();
            return base.OnPageSchliessen();
        }

        //----------------
        // ViewTabs
        //----------------
        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            // The returned item is the first entry of the list, which is the tab just added when
            // the list arrives empty.
            m_TabAlmeNoItem = new CTabHeaderCtrlItem_AlmeNoItem(this);
            Array.Add(m_TabAlmeNoItem);
            return Array[0];
        }

        //----------------
        // IFotoDokuClicked implementation
        //----------------
        public void OnImageClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            StartNewPage(new PageGrafikFromBase64(Item.m_ImageBase64));
        }

        public void OnTextClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
        }

        public async void OnSoundClicked(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            Item.OnSoundClicked(this);
        }
        //----------------
        // OptionIcon
        //----------------
        public virtual bool HasOptions()
        {
            return false;
        }
        public void OnItemOption(XmlElement_ReSyncVonPC_FotoDoku_SingleItem xmlElement_ReSyncVonPC_FotoDoku_SingleItem)
        {
        }

        /// <summary>
        /// The view itself serves as the parent page for image buttons created in the list cells.
        /// </summary>
        public PageBaseWithProgress GetMainParent()
        {
            return this;
        }
    }
}
