/*
 * Content page that lists other files, given as a list of XML string values plus a cache type.
 * Static helpers build the same frame content for other pages, either with or without a frame
 * title. An empty list becomes a text frame with a fixed message; otherwise a list-view frame gets
 * the entries, the cache type and the title.
 */
namespace WebServerBase.Pages
{
    public class PageSonstigeDateien : ObbeNex.DocView.CContentView
    {
        private ObbeNex.XMLHelper.XmlElementValueList_String 		m_Content;
        private string m_CacheType;

        /// <summary>
        /// Used both as the frame title in the titled variant and as the page subtitle.
        /// </summary>
        private const string DefaultTitle = "sonstige Dateien";

        public PageSonstigeDateien(ObbeNex.XMLHelper.XmlElementValueList_String _Content, string _CacheType)
        {
            m_Content = _Content;
            m_CacheType = _CacheType;
        }

        /// <summary>
        /// This helper adds exactly one frame to content. For example, an empty list with title ""
        /// adds a text frame that says no files are stored.
        /// </summary>
        private static void BuildFrameContent_H(ObbeNex.Pages.PageBaseWithProgress Parent, System.Collections.Generic.List<ObbeNex.DocView.CFrameContent> content, ObbeNex.XMLHelper.XmlElementValueList_String strContent, string CacheType, string Title)
        {
            if (strContent.GetList().Count == 0)
            {
                content.Add (new ObbeNex.DocView.CFrameContent_SimpleText (Parent, Title, "Keine Dateien hinterlegt."));
            }
            else
            {
                // The list view gets the same list object returned by GetList(), together with the
                // cache type.
                content.Add (new Base.CFrameContent_ListView_SonstDateien (Parent, CacheType, strContent.GetList(), Title));
            }
        }

        public static void BuildFrameContent_WithoutFrameTitle(ObbeNex.Pages.PageBaseWithProgress Parent, System.Collections.Generic.List<ObbeNex.DocView.CFrameContent> content, ObbeNex.XMLHelper.XmlElementValueList_String strContent, string CacheType)
        {
            BuildFrameContent_H(Parent, content, strContent, CacheType, "");
        }


        public static void BuildFrameContent_WithFrameTitle(ObbeNex.Pages.PageBaseWithProgress Parent, System.Collections.Generic.List<ObbeNex.DocView.CFrameContent> content, ObbeNex.XMLHelper.XmlElementValueList_String strContent, string CacheType)
        {
            BuildFrameContent_H(Parent, content, strContent, CacheType, DefaultTitle);
        }

        /// <summary>
        /// The page itself uses the untitled variant; its subtitle already shows DefaultTitle
        /// through GetPageSubTitle.
        /// </summary>
        protected override void GetFrameContentList(System.Collections.Generic.List<ObbeNex.DocView.CFrameContent> content)
        {
            BuildFrameContent_WithoutFrameTitle(this, content, m_Content, m_CacheType);
        }

        public override string GetPageSubTitle()
        {
            return DefaultTitle;
        }
    }
}
