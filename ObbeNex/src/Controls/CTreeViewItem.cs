/*
 * Base for entries of a collapsible tree shown as a flat list. Each item registers itself with its
 * parent on construction. GetText indents by depth and prefixes an expand marker, AddItems
 * flattens the visible part depth-first, and Execute toggles expansion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	public abstract class CTreeViewItem : CSimpleListEntry
	{
		List<CTreeViewItem> m_Children = new List<CTreeViewItem>();
		CTreeViewItem m_ParentItem;
		public bool m_bExpanded;

		protected CTreeViewItem(CTreeViewItem _ParentItem)
		{
			m_ParentItem = _ParentItem;
			if (m_ParentItem != null)
			{
				// The child adds itself to the parent, so the parent must exist before its
				// children are created.
				m_ParentItem.m_Children.Add(this);
			}
		}

		int GetStrukturTiefe()
		{
			if (m_ParentItem != null)
			{
				return m_ParentItem.GetStrukturTiefe() + 1;
			}
			return 0;
		}
		protected abstract void AddItemText(StringBuilder sb);

		protected override String GetText()
		{
			StringBuilder sb = new StringBuilder();
			// Four spaces per level. A depth-2 collapsed node with children renders as eight
			// spaces, "+", two spaces, then the item text.
			sb.Append(' ', GetStrukturTiefe() * 4);
			if (m_Children.Count > 0)
			{
				sb.Append(m_bExpanded ? '-' : '+');
			} else
			{
				// Leaves get "*" and cannot be expanded.
				sb.Append('*');
			}
			sb.Append("  ");
			AddItemText(sb);
			return sb.ToString();
		}

		internal void AddItems(List<CTreeViewItem> Array)
		{
			Array.Add(this);
			// Pre-order: the node comes before its children, and collapsed subtrees are skipped.
			if (m_bExpanded)
			{
				foreach (CTreeViewItem Item in m_Children)
				{
					Item.AddItems(Array);
				}
			}
		}

		public virtual void Execute()
		{
			// Only nodes with children toggle; a leaf ignores the call.
			if (m_Children.Count > 0)
			{
				m_bExpanded = !m_bExpanded;
			}
		}
	}
}
