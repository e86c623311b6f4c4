/*
 * Base for list rows that can be checked and unchecked. Each check stamps the row with a rising
 * sequence number so that selections can later be ordered by when they were made. Checking through
 * SetCheck also keeps an optional shared selection counter in step and raises a property change
 * for the checkbox binding.
 */
using System;
using System.Threading;
using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.DataTemplates;

namespace ObbeNex.Controls
{
	public abstract class CListViewItemForSelection : CListViewItem, IMatchSuchbegriff, IItemMitCheckbox
	{
		public abstract String GetText();

		public const string PropertyName_ListItemChecked = "m_ListItemChecked";
		public String m_ListItemText { get { return GetText(); } set { }  }

		/// <summary>
		/// Shared across all instances and raised atomically, so two checks never get the same
		/// number.
		/// </summary>
		private static long m_NextLfdNrChecked;
		private long m_LfdNrChecked;
		public bool m_ListItemChecked
		{
			get { return m_LfdNrChecked > 0; }
			// Checking takes the next sequence number; unchecking resets it to 0. If A is checked
			// and then B, A gets n and B gets n+1. If A is then unchecked and checked again, it
			// gets n+2 and sorts after B.
			set { m_LfdNrChecked = value ? Interlocked.Increment(ref m_NextLfdNrChecked) : 0; }
		}
        
		public static int CompareLfdNrChecked(CListViewItemForSelection Item1, CListViewItemForSelection Item2)
		{
			return CCompare.Compare(Item1.m_LfdNrChecked, Item2.m_LfdNrChecked, 0.001);
		}
		CLabelCurrentSelections m_LabelCurrentSelections;

		public CListViewItemForSelection(CLabelCurrentSelections _LabelCurrentSelections)
		{
			m_LabelCurrentSelections = _LabelCurrentSelections;
        }
        /// <summary>
        /// Only this path adjusts the counter and notifies the checkbox; assigning
        /// m_ListItemChecked directly does neither.
        /// </summary>
        public void SetCheck(T_SelectAll Mode)
		{
			bool OldVal = m_ListItemChecked;
			switch (Mode)
			{
				case T_SelectAll.SelectAll:
					m_ListItemChecked = true;
					break;
				case T_SelectAll.DeselectAll:
					m_ListItemChecked = false;
					break;
				case T_SelectAll.ToggleAll:
					m_ListItemChecked = !OldVal;
					break;
			}
			// The counter changes only on a real transition, so selecting an already checked item
			// does not count it twice.
			if (OldVal != m_ListItemChecked)
			{
				if (m_LabelCurrentSelections != null)
				{
					m_LabelCurrentSelections.CurrentCount += m_ListItemChecked ? 1 : -1;
				}
				InvokePropertyChange(PropertyName_ListItemChecked);
			}
        }
		public virtual bool Match(String Suchbegriff)
		{
			if (CCommon.Contains(m_ListItemText, Suchbegriff))
			{
				return true;
			}
			return false;
		}
    }
}
