/*
 * Holds one list of searchable items, passes it to an MFListViewMitSuche, and sorts lists in place
 * with a comparer that a subclass picks by column name.
 */
using ObbeNex.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CListViewItemSource<T> : IListViewItemSource<T> where T : IMatchSuchbegriff
    {
        List<T> m_ItemSource;
        public CListViewItemSource(List<T> _ItemSource) 
        {
            m_ItemSource = _ItemSource;
        }

        public List<T> GetGesamtArray()
        {
            return m_ItemSource;
        }

        public void SetItemSource(MFListViewMitSuche<T> lv)
        {
            lv.SetGesamtArray(m_ItemSource, null);
        }
        public bool HasData()
        {
            // A null list and an empty list both count as having no data.
            return m_ItemSource != null && m_ItemSource.Count() > 0;
        }

        /// <summary>
        /// The default returns null, which makes AnwendenSortierung leave the list untouched.
        /// Subclasses map column names to comparers.
        /// </summary>
        protected virtual IComparer<T> GetComperator(string Spalte)
        {
            return null;
        }

        public void AnwendenSortierung(List<T> Array, string Spalte, bool bAufsteigend)
        {
            if (String.IsNullOrWhiteSpace(Spalte))
                return;
                
            IComparer<T> compHandler = GetComperator(Spalte);
            if (compHandler == null)
                return;

            // The list is sorted in place ascending, and for descending order the sorted list is
            // reversed afterwards.
            Array.Sort(compHandler);
            if (!bAufsteigend)
                Array.Reverse();
        }
    }
}
