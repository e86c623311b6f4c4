/*
 * Dialog wrapping a searchable CDialogStringPickerListView, with no OK button: each tapped entry
 * is reported at once through OnSelItem, with the list view as sender.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CDialogStringPicker : CDialogBaseCtrl
    {
        protected CDialogStringPickerListView m_ListView;
        /// <summary>
        /// Reads and writes the list view's index directly; the dialog keeps no copy.
        /// </summary>
        public int m_SelectedIndex { get => m_ListView.m_SelectedIndex; set => m_ListView.m_SelectedIndex = value; }
        public event EventHandler<int> OnSelItem;

        public CDialogStringPicker(List<string> _Values, string _Title, int _SelectedIndex) : base(_Title, false)
        {
            m_ListView = new CDialogStringPickerListView(this, _Values, _SelectedIndex);
            m_ListView.AddTo(GetMainContent());
            m_ListView.OnSelItem += (object o, int e) => { OnSelItem?.Invoke(o, e); };
        }
        public override bool HasOKButton() => false;
        public override void OnShow() => m_ListView.OnShow();
    }
}
