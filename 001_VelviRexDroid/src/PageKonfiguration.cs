using System.Collections.Generic;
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

        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Tabs)
        {
            AddTab_Anzeige(Tabs);
            return Tabs[0];
        }
    }
}
