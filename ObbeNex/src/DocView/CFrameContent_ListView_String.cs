/*
 * Exposes a string list view whose rows show each item's m_Text. GetGesamtArray returns the
 * protected m_Data list itself, not a copy. Subclasses must decide what happens when an item is
 * selected.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CFrameContent_ListView_String : CFrameContent_ListView<CFrameContent_ListView_StringData>
    {
        protected List<CFrameContent_ListView_StringData> m_Data = new List<CFrameContent_ListView_StringData>();
        public CFrameContent_ListView_String(Pages.PageBaseWithProgress _Parent, String _FrameTitle) : base(_Parent, _FrameTitle)
        {
        }

        protected abstract override void OnItemSelected(CFrameContent_ListView_StringData Item);
        protected override List<CFrameContent_ListView_StringData> GetGesamtArray()
        {
            return m_Data;
        }

        protected override string GetText(CFrameContent_ListView_StringData Item)
        {
            return Item.m_Text;
        }
    }
}
