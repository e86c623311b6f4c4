/*
 * Builds the start page: the constructor turns on the toolbar menu option and the direct update,
 * and AddStartViews adds six buttons. Each button builds its document or page anew on every tap.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using WebServerBase.Assistenten;
using WebServerBase.Base;
using WebServerBase.Pages;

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
            m_AktualisierungDirect = new CAktualisierungDirect();
        }

        /// <summary>
        /// "Stand:" und "Letzte Aktualisierung" zeigen die letzte erfolgreiche Aktualisierung der Elementbibliotheken.
        /// </summary>
        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_Elemente;
        }

        protected override void AddStartViews()
        {
            AddStartButton("Neue Berechnung", async () => await new CWindsogDocument().StarteNewDocumentAssistent(this));
            AddStartButton("Berechnungen", async () => await StartNewPage(new PageWindsogDateiListe()));
            // The list comes from CSonstigeDateienListe at tap time, so it shows what the last
            // SetDateien saved.
            AddStartButton("Sonstige Dateien", async () => await StartNewPage(new PageSonstigeDateien(CSonstigeDateienListe.Current.GetDateien(), CSonstigeDateienverwaltung.CacheType_Dokumente)));
            AddStartButton("Zugangsdaten", async () => await StartNewPage(new CAssistentMainPage_Zugangsdaten()));
            AddStartButton("Konfiguration", async () => await StartNewPage(new PageKonfiguration()));
            AddStartButton("Programminformation", async () => await StartNewPage(new PageProgrammInformation()));
        }
    }
}
