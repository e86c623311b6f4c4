/*
 * Lists the saved calculations as CWindsogDocument files, with the update menu and the element
 * libraries' data state. CreateDocument gives the base class a new, empty document on each call,
 * and the subtitle is built from "Berechnungen".
 */
using ObbeNex.Base;
using ObbeNex.Pages;

namespace VelviRex.Droid
{
    /// <summary>
    /// Liste der gespeicherten Windsogberechnungen: Öffnen, Umbenennen, Löschen, Info, Sortieren, Suche.
    /// </summary>
    public class PageWindsogDateiListe : PageDocDateiListeBase<CWindsogDocument>
    {
        public PageWindsogDateiListe()
        {
            m_AktualisierungDirect = new CAktualisierungDirect();
        }

        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_Elemente;
        }

        protected override CWindsogDocument CreateDocument()
        {
            return new CWindsogDocument();
        }

        public override string GetPageSubTitle()
        {
            return GetPageSubTitleWithDirectory("Berechnungen");
        }

        protected override string GetTextEmptyList()
        {
            return "Keine Berechnungen vorhanden";
        }
    }
}
