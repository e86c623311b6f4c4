using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
	/// <summary>
	/// Shows a longer text, scrollable, under the given title (e.g. the file information of the
	/// document list).
	/// </summary>
	public class PageShowText : CBaseView
	{
		protected string m_Title;
		protected string m_Text;

		public PageShowText( string _Title, string _Text )
		{
			m_Title = _Title;
			m_Text = _Text;
		}

		public override string GetPageSubTitle()
		{
			return m_Title;
		}

		protected override void AddContent( bool bIsHoriz, StackLayout Parent )
		{
			Label lbl = CCommon.CreateTextLabel( m_Text );
			lbl.LineBreakMode = LineBreakMode.WordWrap;
			Parent.Children.Add( new ScrollView { Content = lbl, VerticalOptions = LayoutOptions.FillAndExpand } );
		}
	}
}
