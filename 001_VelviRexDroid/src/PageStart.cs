using ObbeNex.Pages;

namespace VelviRex.Droid
{
    /// <summary>
    /// Startseite: je Aufgabe der App eine Kachel.
    /// </summary>
    public class PageStart : PageWithStartButtons
    {
        public PageStart()
        {
            m_ToolbarOben.m_bHasMenuOption = true;
        }

        public override string GetPageSubTitle()
        {
            return App.PrgName;
        }

        protected override void AddStartViews()
        {
            AddStartButton("Konfiguration", async () => await StartNewPage(new PageKonfiguration()));
            AddStartButton("Programminformation", async () => await StartNewPage(new PageProgrammInformation()));
        }
    }
}
