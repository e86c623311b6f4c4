/*
 * A generic list view that paints each row's background through the item's BkColor property and
 * passes tapped items of type T to the overridable Execute. A row gets the selection color when it
 * is selected, and otherwise alternates between two colors by its position. The previous selection
 * is remembered so that it can be repainted when the selection moves. SetGesamtArray stores the
 * full list and shows it through SetCurrentArray, which raises one event before and one after
 * ItemsSource is replaced, so subclasses can show a subset while keeping the full list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Xamarin.Forms;
using ObbeNex.Base;

namespace ObbeNex.Controls
{

    public class MFListView<T> : MFListViewBase
    {
        /// <summary>
        /// Full data set. m_CurrentArray holds what ItemsSource shows now.
        /// </summary>
        public IList<T> m_GesamtArray;
        public IList<T> m_CurrentArray;

        public MFListView() { Init(); }
        public MFListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy) { Init(); }
 
        private void Init()
        {
            IsPullToRefreshEnabled = false;
            HasUnevenRows = true;
            SeparatorColor = MFColors.m_ListViewSelColor;
            SeparatorVisibility = SeparatorVisibility.None;
            BackgroundColor = Color.Transparent;
            ItemSelected += OnItemSelected;
            ItemAppearing += OnItemAppearing;
            ItemTapped += OnItemTapped;
        }

        void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            SetBkColor(e.Item);
        }

        /// <summary>
        /// Items that do not implement IListViewItem keep their color. The row view has to bind its
        /// background to BkColor for this to show.
        /// </summary>
        void SetBkColor(object _Item,Color c)
        {
            if (_Item == null) return;
            if (_Item is IListViewItem)
            {
                (_Item as IListViewItem).BkColor = c;
            }
        }

        object OldSelected;
        public bool bShowAlternatingItemBKColor = true;

        /// <summary>
        /// Example: with alternating colors on, the unselected item at index 0 gets the first color
        /// and the one at index 3 gets the second.
        /// </summary>
        void SetBkColor(object Item)
        {
            Color c;
           if(Item == SelectedItem)
            {
                c = MFColors.m_ListViewSelColor;
            }
           else
            if (bShowAlternatingItemBKColor)
            {
                // In grouped mode the index counts within the item's group, so each group starts
                // with the first color.
                c = (FindIndex(Item) % 2 == 0 ? MFColors.m_ListViewItemColor1 : MFColors.m_ListViewItemColor2);
            }
            else
            {
                c = Color.Transparent;
            }
            SetBkColor(Item, c);
        }

        /// <summary>
        /// Compares by reference, so an equal but distinct object is not found. Returns -1 when the
        /// item is absent.
        /// </summary>
        int FindIndex(object Item,IEnumerable Liste)
        {
            if (Liste == null) return -1;
            int c = 0;
            foreach (var l in Liste)
            {
                if (l == Item) return c;
                c++;
            }
            return -1;
        }

        int FindIndex(object Item)
        {
            if (Item == null) return -1;
            if (IsGroupingEnabled)
            {
                foreach(IEnumerable e in ItemsSource)
                {
                    int i = FindIndex(Item,e);
                    if (i >= 0) return i;
                }
                return -1;
            }           
            return FindIndex(Item, ItemsSource);
        }

        /// <summary>
        /// Repaints the old selection first so that it falls back to its alternating color, then
        /// paints the new one.
        /// </summary>
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            SetBkColor(OldSelected);
            SetBkColor(e.SelectedItem);
            OldSelected = e.SelectedItem;
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            object _Item = e.Item;
            if (_Item == null) return;
            // Taps on items that are not of type T are ignored.
            if (_Item is T)
            {
                T Item = (T)_Item;
                Execute(Item);
            }
        }

        protected virtual void Execute(T Item)
        {

        }

        public virtual void AddTo(StackLayout Parent)
        {
            Parent.Children.Add(this);
        }

        public virtual void SetVisible(bool bIsVisible)
        {
            IsVisible = bIsVisible;
        }


        /// <summary>
        /// InitialValue is ignored here; the search variant uses it to preselect an item.
        /// </summary>
        public virtual void SetGesamtArray(IList<T> _GesamtArray, string InitialValue = null)
        {
            m_GesamtArray = _GesamtArray;           
            SetCurrentArray(_GesamtArray);
        }

        public event EventHandler<IList<T>> m_OnItemsSourceChange = null;
        public event EventHandler<IList<T>> m_OnItemsSourceChanged = null;

        protected virtual void SetCurrentArray(IList<T> _Data)
        { 
            m_OnItemsSourceChange?.Invoke(this, _Data);
            ItemsSource = _Data;
            m_CurrentArray = _Data;
            m_OnItemsSourceChanged?.Invoke(this, _Data);
        }

        /// <summary>
        /// Returns true as soon as ItemsSource yields one item, without counting the rest.
        /// </summary>
        public bool HabeDaten()
        {
            if (ItemsSource == null) return false;
            foreach (var l in ItemsSource) return true;
            return false;
        }
    }

    public class MFListViewBase : ListView
    {
        public MFListViewBase() : base() { }
        public MFListViewBase(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy) { }

    }

}
