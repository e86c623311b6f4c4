/*
 * Builds a frame's content as a vertical stack of tappable labels, one per item from
 * GetGesamtArray, with taps routed to OnItemSelected; subclasses supply the items, their text and
 * the handler. A small entry type exposes a string as list text.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
    public abstract class CFrameContent_ListView<T> : CFrameContent
    {
        /// <summary>
        /// Null until the first CreateContent call, and InitMainParent dereferences it, so
        /// InitMainParent must only run after that assignment.
        /// </summary>
        StackLayout m_MainParent = null;

        public CFrameContent_ListView(ObbeNex.Pages.PageBaseWithProgress _Parent, string _FrameTitle) : base(_Parent, _FrameTitle)
        {
        }

        protected abstract List<T> GetGesamtArray();
        protected abstract void OnItemSelected(T Item);
        protected abstract string GetText(T Item);

        protected virtual void InitMainParent()
        {
            m_MainParent.Orientation = StackOrientation.Vertical;
            m_MainParent.HorizontalOptions = LayoutOptions.FillAndExpand;

            // Each lambda captures its own loop variable, so a tap reports the item its label was
            // built from.
            foreach (T Item in GetGesamtArray())
            {
                Label LLabel = ObbeNex.Base.CCommon.CreateTextLabel(GetText(Item));
                ObbeNex.Base.CCommon.AddTapGesture(LLabel, () => { OnItemSelected(Item); }, null);
                m_MainParent.Children.Add(LLabel);
            }
        }

        private void ListView_ItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            OnItemSelected((T)e.SelectedItem);
        }

        protected override View CreateContent()
        {
            // Later calls return the same layout without rebuilding it, so items added to the
            // source afterwards never appear.
            if (m_MainParent == null)
            {
                m_MainParent = new StackLayout();
                InitMainParent();
            }
            return m_MainParent;
        }
    }

    public class CFrameContent_ListView_StringData : ObbeNex.Base.CSimpleListEntry
    {
        public string m_Data = null;

        public CFrameContent_ListView_StringData(string _Text)
        {
            m_Data = _Text;
        }

        protected override string GetText()
        {
            return m_Data;
        }
    }
}
