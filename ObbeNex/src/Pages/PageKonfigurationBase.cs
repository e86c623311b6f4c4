/*
 * Base for tabbed configuration pages: it fixes the subtitle and lets derived pages add a
 * CTabHeaderCtrlItem_KonfigurationAnzeige tab to their tab list.
 */
using System.Collections.Generic;
using ObbeNex.Controls;
using ObbeNex.DocView;

namespace ObbeNex.Pages
{
    public abstract class PageKonfigurationBase : CBaseTabbedView
    {
        protected void AddTab_Anzeige(List<CTabHeaderCtrlItem> Array)
        {
            Array.Add(new CTabHeaderCtrlItem_KonfigurationAnzeige(this));
        }

        public override string GetPageSubTitle()
        {
            return "Konfiguration";
        }
    }
}
