/*
 * Row model for the string picker that shows m_Value. The current entry is drawn bold in white on
 * MFColors.m_MFBlau; other entries use the base colors. Setters raise property changes only when
 * the value differs, so bound rows redraw only on a real change, and Match does the search
 * filtering.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.ComponentModel;

namespace ObbeNex.Base
{
    public class CDialogStringPickerListViewItem : CSimpleListEntry, INotifyPropertyChanged, IMatchSuchbegriff
    {
        protected bool _bIsCurrent;
        public int m_Index;
        public bool m_bIsCurrent
        {
            get => _bIsCurrent;
            set
            {
                if (_bIsCurrent != value)
                {
                    _bIsCurrent = value;
                    // All three styling properties depend on the flag, so each one is announced.
                    InvokePropertyChange("FontAttr");
                    InvokePropertyChange(PropertyName_ListViewItemBkColor);
                    InvokePropertyChange("TxtColor");
                }
            }
        }
        protected string _Value = "";
        public string m_Value
        {
            get => _Value;
            set
            {
                if (_Value.CompareTo(value) != 0)
                {
                    _Value = value;
                    // The displayed text comes from GetText, which returns m_Value, so m_Text is
                    // the property announced.
                    InvokePropertyChange(nameof(m_Text));
                }
            }
        }
        public CDialogStringPickerListViewItem(int _Index, string _Text, bool _bIsCurrent)
        {
            m_Index = _Index;
            m_Value = _Text;
            m_bIsCurrent = _bIsCurrent;
        }
        /// <summary>
        /// Search matching is delegated to CCommon.Contains on the displayed value.
        /// </summary>
        public bool Match(string Suchbegriff) => CCommon.Contains(m_Value, Suchbegriff);

        protected override string GetText() => m_Value;
        protected override FontAttributes GetFontAttributes()
        {
            if (!m_bIsCurrent)
                return FontAttributes.None;
            return FontAttributes.Bold;
        }
        protected override Color GetTextColor()
        {
            if (!m_bIsCurrent)
                return base.GetTextColor();
            return Color.White;
        }
        protected override Color GetBkColor()
        {
            if (!m_bIsCurrent)
                return base.GetBkColor();
            return MFColors.m_MFBlau;
        }
    }
}
