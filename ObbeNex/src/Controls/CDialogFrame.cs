using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// Umrahmter Block mit Überschrift und Inhalt für Dialoge, Assistenten-Schritte und
	/// Info-Seiten. Kein View: CreateMainView bzw. GetMainView liefert den Rahmen.
	/// </summary>
	public abstract class CDialogFrame
	{
		protected string		m_FrameTitle;
		protected Label			m_TitleCtrl;
		/// <summary>
		/// Überschrift und Inhalt; existiert ab dem Konstruktor, damit Ableitungen z.B. die
		/// Orientation setzen können.
		/// </summary>
		protected StackLayout	m_Main;
		private Frame			m_MainView;
		private bool			m_bIsVisible = true;

		/**
		*	CDialogFrame
		*/
		public CDialogFrame(string _FrameTitle = "")
		{
			m_FrameTitle = _FrameTitle;
			m_Main = new StackLayout()
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
		}

		/**
		*	CreateContent
		*/
		protected abstract View CreateContent();

		/**
		*	GetTitle
		*/
		protected virtual string GetTitle()
		{
			return m_FrameTitle;
		}

		/**
		*	CreateUeberschrift
		*/
		public virtual Label CreateUeberschrift()
		{
			// The heading always exists (FontSize is read by CFrameContent_Tabelle); without a
			// title it is only hidden.
			m_TitleCtrl = CCommon.CreateLabel(GetTitle() ?? "");
			m_TitleCtrl.TextColor = MFColors.m_MFBlau;
			m_TitleCtrl.IsVisible = !string.IsNullOrEmpty(m_TitleCtrl.Text);
			return m_TitleCtrl;
		}

		/**
		*	CreateMainContainer
		*/
		public virtual StackLayout CreateMainContainer()
		{
			m_Main.Children.Clear();
			m_Main.Children.Add(CreateUeberschrift());
			m_Main.Children.Add(CreateContent());
			return m_Main;
		}

		/**
		*	CreateMainView
		*/
		public View CreateMainView()
		{
			// A rebuilt frame takes over m_Main, so it is released from the previous one.
			if (m_MainView != null)
			{
				m_MainView.Content = null;
			}
			m_MainView = new Frame()
			{
				Content = CreateMainContainer(),
				BorderColor = MFColors.m_MFBlau,
				BackgroundColor = MFColors.m_ColorWindowBackground,
				CornerRadius = 5,
				Padding = 8,
				HasShadow = false,
				IsVisible = m_bIsVisible,
			};
			return m_MainView;
		}

		/**
		*	GetMainView
		*/
		public View GetMainView()
		{
			if (m_MainView == null)
			{
				CreateMainView();
			}
			return m_MainView;
		}

		/**
		*	IsVisible
		*/
		public bool IsVisible
		{
			get
			{
				return m_bIsVisible;
			}
			set
			{
				m_bIsVisible = value;
				if (m_MainView != null)
				{
					m_MainView.IsVisible = value;
				}
			}
		}
	}
}
