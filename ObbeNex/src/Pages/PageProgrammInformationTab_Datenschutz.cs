using System.Collections.Generic;
using ObbeNex.DocView;
using ObbeNex.HTMLDateien;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Tab "Datenschutz" of the program information. Its entry opens the privacy statement
    /// (embedded resource Datenschutz_App.html) in the HTML viewer.
    /// </summary>
    public class PageProgrammInformationTab_Datenschutz : PageProgrammInformationTab
    {
        public PageProgrammInformationTab_Datenschutz(PageBaseWithProgress _Parent) : base(_Parent,
            "Datenschutz")
        {
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            content.Add(new CFrameContent_ActionList(m_ParentContentPage,
                new CFrameContent_ActionListItem[]
                {
                    new CFrameContent_ActionListItem("", "Datenschutzerklärung anzeigen",
                        () => m_ParentContentPage.ShowHtmlHilfe(CHtmlDateienReader.DatenschutzErklaerung), false)
                },
                "Datenschutz"));
        }
    }
}
