/*
 * Searchable list of strings for a picker dialog, each wrapped in a
 * CDialogStringPickerListViewItem that carries its original index and a current flag. SetData
 * rebuilds the items, and Execute moves the current mark to a tapped item and raises OnSelItem.
 * OnShow scrolls the selected item into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ObbeNex.Pages;
using ObbeNex.Controls;

namespace ObbeNex.Base
{
    public class CDialogStringPickerListView : MFListViewMitSuche<CDialogStringPickerListViewItem>
    {
        protected CDialogBaseCtrl m_Parent;
        public List<CDialogStringPickerListViewItem> m_Values = new List<CDialogStringPickerListViewItem>();
        public int m_SelectedIndex;

        public event EventHandler<int> OnSelItem;
        public CDialogStringPickerListView(CDialogBaseCtrl _Parent, List<string> _Values, int _SelectedIndex)
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            m_Parent = _Parent;
            m_SelectedIndex = _SelectedIndex;
            HasUnevenRows = false;
            // Fixed row height derived from the font size, e.g. a default size of 16 gives 40.
            RowHeight = (int)(2.5 * CCommon.DefaultCtrlFontSize);
            ItemTemplate = CSimpleListEntry.CreateDataTemplate(LineBreakMode.NoWrap);
            if (_Values != null)
                SetData(_Values, m_SelectedIndex);
        }

        public void SetData(List<string> Values, int SelectedIndex)
        {
            m_SelectedIndex = SelectedIndex;
            m_Values.Clear();
            for (int i = 0; i < Values.Count; ++i)
            {
                m_Values.Add(new CDialogStringPickerListViewItem(i, Values[i], SelectedIndex == i));
            }
            SetGesamtArray(m_Values);
            // An index outside the list, such as -1, leaves SelectedItem as it was.
            if (m_SelectedIndex >= 0 && m_SelectedIndex < m_Values.Count)
                SelectedItem = m_Values[m_SelectedIndex];
        }
        protected override void Execute(CDialogStringPickerListViewItem Item)
        {
            m_SelectedIndex = Item.m_Index;
            // Clears the flag on every item in m_GesamtArray so only the tapped one stays marked.
            foreach (var I in m_GesamtArray) I.m_bIsCurrent = false;
            Item.m_bIsCurrent = true;
            OnSelItem?.Invoke(this, Item.m_Index);
        }

        public void OnShow()
        {
            // Scrolls only when there is a selection; the scroll waits 500 ms in a timer that
            // fires once because its callback returns false.
            if (SelectedItem != null)
                Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                {
                    ScrollTo(SelectedItem, ScrollToPosition.Center, false);
                    return false;
                });
        }
    }
}
