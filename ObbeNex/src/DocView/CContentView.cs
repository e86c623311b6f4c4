/*
 * Page that lays out framed content blocks in a grid. Subclasses override GetFrameContentList to
 * add frames, and AddContent builds a CFrameContentGrid from that list and adds its view. The
 * default adds nothing, which gives an empty grid.
 */
using System.Collections.Generic;
using ObbeNex.Controls;

namespace ObbeNex.DocView
{
	public class CContentView : CBaseView
	{
		CFrameContentGrid m_FrameContentGrid;
		virtual protected void GetFrameContentList(List<CFrameContent> content)
		{
		}

		protected override void AddContent(bool bIsHoriz, Xamarin.Forms.StackLayout Parent)
		{
			List<CFrameContent> content = new List<CFrameContent>();
			GetFrameContentList(content);
			m_FrameContentGrid = new CFrameContentGrid(this, content, true);
			Parent.Children.Add(m_FrameContentGrid.GetMainView());
		}
	}
}
