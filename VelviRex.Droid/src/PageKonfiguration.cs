/*
 * Configuration page with only the display tab, which it returns as the first entry; like the
 * other pages, it has the update menu and shows the data state of the element libraries.
 */
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;

namespace VelviRex.Droid
{
    public class PageKonfiguration : PageKonfigurationBase
    {
        public PageKonfiguration()
        {
            m_AktualisierungDirect = new CAktualisierungDirect();
        }

        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_Elemente;
        }

        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Tabs)
        {
            AddTab_Anzeige(Tabs);
            return Tabs[0];
        }
    }
}
