using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Controls;
using ObbeNex.DocView;

namespace ObbeNex.Pages
{
    public class PageProgrammInformation : CBaseTabbedView
    {
        public delegate void T_AddTabsFct(PageProgrammInformation Parent, List<CTabHeaderCtrlItem> Tabs);
        /// <summary>
        /// Static, so every page instance uses the same registered functions.
        /// </summary>
        private static T_AddTabsFct m_AddTabsFct;

        public PageProgrammInformation()
        {

        }

        public void AddTabMain(List<CTabHeaderCtrlItem> Tabs)
        {
            Tabs.Add(new PageProgrammInformationTabMain(this));
            Tabs.Add(new PageProgrammInformationTab_Datenschutz(this));
        }

        public static void RegisterAddTabsFct(T_AddTabsFct Fct)
        {
            // Combining with += keeps earlier registrations, so all registered functions run in
            // registration order on the same list, and one function registered twice runs twice.
            m_AddTabsFct += Fct;
        }

        public static bool HasRegisteredAddTabsFct()
        {
            return m_AddTabsFct != null;
        }

        /// <summary>
        /// Any registered function replaces the default tabs, so it must add them itself, for
        /// example by calling AddTabMain.
        /// </summary>
        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Tabs)
        {
            // add extented Tabs 
            if (m_AddTabsFct != null) m_AddTabsFct(this, Tabs);
            else
                AddTabMain(Tabs);
            // At least one tab must have been added, or indexing an empty list throws.
            return Tabs[0];
        }
    }
}
