/*
 * Base for dialog content: a vertical stack that subclasses fill through Add. The stack is
 * optionally wrapped in a scroll view, and also in a titled frame when m_bShowTitleInFrame is set.
 * The virtual members let subclasses choose their buttons, veto cancel or OK through an async
 * CSuccessResult, and react to being shown or closed. The defaults allow everything and do
 * nothing.
 */
using System.Threading.Tasks;
using ObbeNex.Controls;
using ObbeNex.Pages;
using Xamarin.Forms;


namespace ObbeNex.Base
{
	/// <summary>
	/// Summary description for CDialogBase.
	/// </summary>
	public class CDialogBaseCtrl
	{
		public string			m_Title;
		public bool				m_bShowTitleInFrame;
		protected ScrollView	m_ScrollParent;
		protected StackLayout	m_ContentStackLayout;
		public CDialogVerwaltung		m_DialogVerwaltung;
		Frame					m_LabelFrameContent;
		public CDialogBaseCtrl( string _Title, bool bEmbedInScrollView = true )
		{
			m_Title = _Title;
			m_ContentStackLayout = new StackLayout() { Orientation = StackOrientation.Vertical, BackgroundColor = MFColors.m_ColorWindowBackground, VerticalOptions = LayoutOptions.FillAndExpand };
			// Without the scroll view, GetMainView returns the stack itself.
			if ( bEmbedInScrollView )
			{
				m_ScrollParent = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand, Orientation = ScrollOrientation.Vertical, Content = m_ContentStackLayout, BackgroundColor = MFColors.m_ColorWindowBackground };
			}
		}
		public virtual bool HasCancelButton()
		{
			return true;
		}

		public virtual bool HasOKButton()
		{
			return true;
		}
		public virtual Task<CSuccessResult> CanCancelDialog()
		{
			return Task.FromResult( CSuccessResult.OK() );
		}
		public virtual Task<CSuccessResult> CanCloseDialogWithOK()
		{
			return Task.FromResult( CSuccessResult.OK() );
		}

		public virtual void Clear()
		{
			// Removes only the children; the stack, the scroll view and any title frame stay.
			m_ContentStackLayout.Children.Clear();
		}
		public void Add( View vw )
		{
			m_ContentStackLayout.Children.Add( vw );
		}
		public StackLayout GetMainContent()
		{
			return m_ContentStackLayout;
		}

		public Frame GetLabelFrameContent( View vw )
		{
			// The frame is built once and cached, so later calls return it with the view from the
			// first call and ignore their argument.
			if ( m_LabelFrameContent == null )
			{
				Label		LabelDialogTitle	= CCommon.CreateTextLabel( m_Title );
				StackLayout		fl = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Vertical, Children = { LabelDialogTitle, vw } };
				m_LabelFrameContent = new Frame { Content = fl, BorderColor = MFColors.m_MFBlau, BackgroundColor = MFColors.m_ColorWindowBackground, CornerRadius = 5, Padding = 5 };
			}
			return m_LabelFrameContent;
		}

		public virtual View GetMainView()
		{
			View vwRes;
			if ( m_ScrollParent == null )
			{
				vwRes = GetMainContent();
			}
			else
			{
				vwRes = m_ScrollParent;
			}
			// m_bShowTitleInFrame is false unless it is set after construction, so by default no
			// frame is added.
			if ( !m_bShowTitleInFrame )
				return vwRes;

			return GetLabelFrameContent( vwRes );
		}

		public virtual void OnClose()
		{
		}

		public virtual void OnShow()
		{
		}

	}
}
