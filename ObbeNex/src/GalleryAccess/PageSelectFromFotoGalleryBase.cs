/*
 * Base for photo selection pages: a subclass fills the root directory item, then the base reshapes
 * it and builds the displayed lists, which are shown in a single gallery tab.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.Controls;
using ObbeNex.DocView;
using PlattformSpecific.GalleryAccess;
using Xamarin.Forms;

namespace ObbeNex.GalleryAccess
{
    public abstract class PageSelectFromFotoGalleryBase : CView_TabBase
    {
        protected CTabHeaderCtrlItem_Gallerie m_TabGallerie;
        protected CGalleryDirectoryItemBase m_MainItem;
        public CShowGallerieContent m_MainContentItem;
        public ISelectFromFotoGallery m_SelectFromFotoGallery;
        protected abstract void BuildGallery_CanBlock();

        public bool m_bMultiSelect = true;

        public PageSelectFromFotoGalleryBase(ISelectFromFotoGallery _SelectFromFotoGallery, string _Title) : base(null)
        {
            m_SelectFromFotoGallery = _SelectFromFotoGallery;
            m_MainItem = new CGalleryDirectoryItemBase(_Title);
            m_MainContentItem = new CShowGallerieContent(m_MainItem);
        }

        /// <summary>
        /// The gallery tab is created once and reused on later calls, and the first entry of the
        /// list is returned.
        /// </summary>
        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            if (m_TabGallerie == null) { m_TabGallerie = new CTabHeaderCtrlItem_Gallerie(this); }
            Array.Add(m_TabGallerie);
            return Array[0];
        }

        /// <summary>
        /// The order matters: the subclass fills m_MainItem first, CreateSubDirJahrMonatBeiBedarf
        /// and AlleinstehendeUnterverzeichnisseVereinfachen then reshape it, and only after that
        /// are the lists built from the result.
        /// </summary>
        protected override void LadeDaten_CanBlock()
        {
            BuildGallery_CanBlock();
            m_MainItem.CreateSubDirJahrMonatBeiBedarf(30);
            m_MainItem.AlleinstehendeUnterverzeichnisseVereinfachen();
            m_MainContentItem.BuildListen();
        }

        /// <summary>
        /// The back action goes to the gallery tab first, and the base close logic runs only when
        /// the tab does not handle it.
        /// </summary>
        public override Task OnPageSchliessen()
        {
            // In den Tabs der Galeri scrollen ?
            if (m_TabGallerie.HandleBackButtonPressed()) { return Task.FromResult(true); }
            // Schliessen bestätigen
            return base.OnPageSchliessen();
        }

        public override string GetPageSubTitle()
        {
            if(m_TabGallerie != null)
            {
                return m_TabGallerie.GetPageSubTitle();
            }
            return m_MainItem.m_Name;
        }

        public void DoCloseNow()
        {
            CloseNow();
        }
    }
}
