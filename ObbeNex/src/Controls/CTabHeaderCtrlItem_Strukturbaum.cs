/*
 * Shows a tree structure as a flat list in a filter tab and raises OnSelChanged when the user
 * picks an entry. Selection events are suppressed while the tab is re-entered, so restoring the
 * previous state does not look like a new user choice.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.DataTemplates;

namespace ObbeNex.Controls
{
    public class CTabHeaderCtrlItem_Strukturbaum : CTabHeaderCtrlItem_ListView<CStrukturbaumItem>
	{
		public CStrukturbaum m_Strukturbaum;

		bool bIgnoreSelChange;
		public event EventHandler<CStrukturbaumItem> OnSelChanged;

		public CTabHeaderCtrlItem_Strukturbaum() : base("Filter", "Filter.png")
		{
		}

		public override void OnReEnter()
		{
			// Guards base.OnReEnter only; the flag is reset immediately afterwards.
			bIgnoreSelChange = true;
			base.OnReEnter();
			bIgnoreSelChange = false;
		}
		
		protected override void OnItemSelected(CStrukturbaumItem Item)
		{
			if (!bIgnoreSelChange)
			{
				OnSelChanged?.Invoke(this, Item);
			}
		}

		protected override DataTemplate CreateDataTemplate()
        {
            return DataTemplate_SimpleText.Create("m_ListItem");
        }
		protected override void SetItemSource()
		{
			var Items = new System.Collections.Generic.List<CStrukturbaumItem>();
			// With no tree set, the list is given an empty collection.
			m_Strukturbaum?.GetAsLinearArray(Items);
			m_ListView.ItemsSource = Items;
		}
	}
}
