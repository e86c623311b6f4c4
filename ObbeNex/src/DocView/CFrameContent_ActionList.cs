/*
 * Frame that shows a list of action items as title and text labels. The label stack is built once,
 * on first access through CreateContent. Items with empty m_Bez are skipped entirely, and the
 * title label appears only when a title is set. HasContent is true if any item has a non-empty
 * m_Bez.
 */
using System.Collections.Generic;

using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;

namespace ObbeNex.DocView
{
	public class CFrameContent_ActionList : CFrameContent
	{
		IEnumerable<CFrameContent_ActionListItem> m_Actions;
		StackLayout _Main = null;
		StackLayout Main
		{
			get
			{
				if (_Main == null)
				{
					_Main = new StackLayout
					{
						Orientation = StackOrientation.Vertical,
					};
						
					foreach(var action in m_Actions)
					{
						bool bHasBez = !string.IsNullOrEmpty(action.m_Bez);
						bool bHasTitle = !string.IsNullOrEmpty(action.m_Title);
						if (bHasBez)
						{
							if (bHasTitle)
								action.AddTitleLabel(Main);
							if (bHasBez)
								action.AddContentLabel(Main);
						}
					}
				}
				return _Main;
			}
		}

		bool m_bHasContent
		{
			get
			{
				bool bHasContent = false;
				// Enumerates m_Actions again on every HasContent call.
				foreach (var l in m_Actions)
				{
					// Bez kann z.B. leer sein wenn man von einem sonst ausgefüllten Template erbt
					bool bHasBez = !string.IsNullOrEmpty(l.m_Bez);
					if (bHasBez)
					{
						bHasContent = true;
					}
				}
				return bHasContent;
			}
		}

		public CFrameContent_ActionList(PageBaseWithProgress _Parent, IEnumerable<CFrameContent_ActionListItem> _Actions,  string _FrameTitle = "") : base(_Parent, _FrameTitle)
		{
			m_Actions = _Actions;
		}

		public bool HasContent()
		{
			return m_bHasContent;
		}

		protected override View CreateContent()
		{
			return Main;
		}
	}
}
