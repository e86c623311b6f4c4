/*
 * Data provider for a searchable list view whose items can match a search term: it binds the view,
 * reports data presence, sorts by column and direction, and returns all items.
 */
using ObbeNex.Controls;
using System;
using System.Collections.Generic;

namespace ObbeNex.Base
{
    public interface IListViewItemSource<T>
        where T : IMatchSuchbegriff
    {
        void SetItemSource(MFListViewMitSuche<T> lv);
        bool HasData();

        void AnwendenSortierung(List<T> Array, string Spalte, bool bAufsteigend);

        List<T> GetGesamtArray();

    }
}
