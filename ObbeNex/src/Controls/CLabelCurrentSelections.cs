/*
 * Shows a tappable count of selected items and, when tapped, offers three bulk actions (select
 * all, deselect all, invert) that go back to the owning parent through OnSelectAll. The count is
 * pushed in from outside: items add or subtract through CurrentCount, and every assignment
 * rewrites the label text.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.DataTemplates;

namespace ObbeNex.Controls
{
	public class CLabelCurrentSelections
    {
		private ILabelCurrentSelectionsParent m_Parent;
        private LabelButton m_Label;
		/// <summary>
		/// Running count kept by the items' SetCheck calls; nothing here recounts from the data.
		/// </summary>
		int _CurrentCount;
        public int CurrentCount
		{
			get
			{
				return _CurrentCount;
			}
			// Every assignment, even one with the same value, refreshes the label.
			set
			{
				_CurrentCount = value;
				UpdateText();
			}
		}

		public CLabelCurrentSelections(ILabelCurrentSelectionsParent _Parent)
		{
			m_Parent = _Parent;
			m_Label = CCommon.CreateTextLabelButton("", null);
			m_Label.TextColor = MFColors.m_MFBlau;
            m_Label.HorizontalOptions = LayoutOptions.FillAndExpand;
			m_Label.HorizontalTextAlignment = TextAlignment.End;
			m_Label.Command = new Command(OnStartAction);
		}

		/// <summary>
		/// Waits for the user's choice from the three-entry menu shown over the parent page; a null
		/// result leaves the selection unchanged.
		/// </summary>
		private async void OnStartAction()
		{
			CAction Action = await CAction.SelectAction(new List<CAction>
				{
					new CAction(new Command(() => { m_Parent.OnSelectAll(T_SelectAll.SelectAll); }), "alles auswählen"),
					new CAction(new Command(() => { m_Parent.OnSelectAll(T_SelectAll.DeselectAll); }), "alles abwählen"),
					new CAction(new Command(() => { m_Parent.OnSelectAll(T_SelectAll.ToggleAll); }), "alles invertieren")
				},
				m_Parent.GetParent(),
				"Option");
			Action?.DoAction(null);
		}

		public void UpdateText()
		{
            // The singular noun is used only when the count is exactly 1; zero and larger counts
            // take the plural.
            m_Label.Text = $"{CurrentCount} {((CurrentCount == 1) ? "Element" : "Elemente")} selektiert";
        }

		public View GetMainView()
		{
			return m_Label;
		}
	}
}
