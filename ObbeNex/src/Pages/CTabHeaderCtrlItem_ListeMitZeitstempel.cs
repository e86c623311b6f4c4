/*
 * A list tab over a caller-supplied list of timestamped entries, showing each entry's heading only
 * where it starts a new run. After each change of the list view's items, consecutive entries with
 * the same heading text hide every heading but the first. UpdateListView swaps in a new list and
 * refreshes the view.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using ObbeNex.DocView;
using ObbeNex.XMLHelper;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    public abstract class CTabHeaderCtrlItem_ListeMitZeitstempel<T> : CTabHeaderCtrlItem_ListViewMitSuche<T> where T : XmlElementStammdatenMitZeitstempel, IMatchSuchbegriff
    {
        protected List<T> m_Data;
        protected PageBaseWithProgress m_Parent; 

        public CTabHeaderCtrlItem_ListeMitZeitstempel(PageBaseWithProgress _Parent, List<T> _Data) : base("Daten", "daten.png")
        {
            m_Data = _Data;
            m_Parent = _Parent; 
        }

        protected override IList<T> GetBaseDataArray()
        {
            return m_Data;
        }

        /// <summary>
        /// Data arrives through the constructor or UpdateListView, so there is no load step and
        /// this always reports success.
        /// </summary>
        protected override CSuccessResult HabeDatenGeladen()
        {
            return CSuccessResult.OK();
        }

        protected override void OnListViewItemsSourceChange(object sender, IList<T> Data)
        {
            base.OnListViewItemsSourceChange(sender, Data);
            if (Data == null)
            {
                return; 
            }
            // Uneven rows let entries with and without a visible heading take different heights.
            m_ListView.HasUnevenRows = true;
            // Only neighbours are compared, so headings A, A, B, A give visible, hidden, visible,
            // visible. A null heading resets the run, so the entry after it shows its heading
            // again.
            string LastUeberschriftText = null;
            foreach (T Item in Data) 
            {
                string Ueberschrift = Item.m_UeberschriftText;
                // string.CompareTo is culture-sensitive, so zero means equal under the current
                // culture's comparison.
                if (LastUeberschriftText!=null && LastUeberschriftText.CompareTo(Ueberschrift)==0)
                {
                    Item._IstUeberschriftSichtbar = false;
                } else
                {
                    LastUeberschriftText = Ueberschrift;
                    Item._IstUeberschriftSichtbar = true;
                }
            }
        }

        public void UpdateListView(List<T> _Data)
        {
            m_Data = _Data;
            base.UpdateListView();
        }

    }
}
