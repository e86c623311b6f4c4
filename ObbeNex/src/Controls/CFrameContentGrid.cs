/*
 * Stacks the main views of a list of CFrameContent items in a one-column grid, one row per item.
 * The grid is either wrapped in a ScrollView, with rows sized to their content, or returned
 * directly, with star rows that share the available height. UpdateContent can be called again to
 * rebuild the rows from a new list.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using Xamarin.Forms;

using Plugin.Media;
using Plugin.Media.Abstractions;
using PlattformSpecific.NotificationImpl;
using ObbeNex.Pages;
using ObbeNex.DocView;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CFrameContentGrid
	/// </summary>
	public class CFrameContentGrid
	{
		public List<CFrameContent>		m_LastContent;
		private Grid					m_Grid;
		private ScrollView				m_ScrollView;
		private PageBaseWithProgress	m_ParentContentPage = null;
		private bool					m_bUseScrollViewAsParent = false;

		/**
		*	CFrameContentGrid
		*/
		public CFrameContentGrid(PageBaseWithProgress _ParentContentPage, List<CFrameContent> _LastContent, bool _bUseScrollViewAsParent = true)
        {
			m_ParentContentPage = _ParentContentPage;
			m_bUseScrollViewAsParent = _bUseScrollViewAsParent;

			m_Grid = new Grid();

			m_Grid.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = GridLength.Star
			});

			// UpdateContent only touches the grid, so it can run before the ScrollView exists.
			UpdateContent(_LastContent);

			if (m_bUseScrollViewAsParent)
			{
				m_ScrollView = new ScrollView()
				{
					Content = m_Grid
				};
			}
			else
			{
				m_Grid.VerticalOptions = LayoutOptions.FillAndExpand;
			}
		}

		/**
		*	UpdateContent
		*/
		public void UpdateContent(List<CFrameContent> _LastContent)
		{
			m_LastContent = _LastContent;

			if (m_LastContent == null)
			{
				m_LastContent = new List<CFrameContent>();
			}

			// A null list is replaced by a new one, and an empty list gets a placeholder text item
			// added to it. That list can be the caller's own, so the caller sees the extra item.
			if (m_LastContent.Count == 0)
			{
				m_LastContent.Add(new CFrameContent_SimpleText(m_ParentContentPage, "", "Keine Daten zum Anzeigen"));
			}

			// Existing rows and children are cleared first, so a second call replaces the content
			// instead of appending to it.
			m_Grid.RowDefinitions.Clear();
			m_Grid.Children.Clear();

			for (int i = 0; i < m_LastContent.Count; i++)
			{
				m_Grid.RowDefinitions.Add(new RowDefinition
				{
					Height = m_bUseScrollViewAsParent ? GridLength.Auto : GridLength.Star
				});

				View Ctrl = m_LastContent[i].CreateMainView();

				m_Grid.Children.Add(Ctrl, 0, i);
			}
		}

		/**
		*	GetMainView
		*/
		public View GetMainView()
		{
			// The result depends on the constructor flag: the bare grid, or the ScrollView that
			// contains it.
			if (m_bUseScrollViewAsParent == false)
			{
				return m_Grid;
			}

			return m_ScrollView;
		}


		/**
		*	AddContentWert
		*/
		public static void AddContentWert(List<CFrameContent_ActionListItem> SubContent, string Title, double Wert, string Waehrung)
		{
			string strWert = "";

			// Amounts within 0.0001 of zero leave the value text empty. For example, 12.5 with
			// currency "EUR" becomes the two-decimal formatted number followed by " EUR".
			if (Math.Abs(Wert) >= 0.0001)
			{
				strWert = CCommon.FormatLocale(Wert, 2, true) + " " + Waehrung;
			}

			SubContent.Add(new CFrameContent_ActionListItem(Title, strWert, null, false));
		}
	}
}
