/*
 * Shows a text label and an editable entry side by side in one horizontal row, as the body of a
 * dialog frame. The constructor builds the row once, and CreateContent returns that same row. Each
 * change to the entry's text goes to a virtual hook that does nothing here, so a subclass reacts
 * to typing by overriding it.
 */
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen Eingabe-Entry anzeigt
	/// </summary>
	public class CDialogFrame_EingabeBase : CDialogFrame
	{
		protected StackLayout	Main;
		protected Label			m_Lbl;
		protected Entry			m_Entry;

		/**
		*	CDialogFrame_EingabeBase
		*/
		public CDialogFrame_EingabeBase (string Label, string _FrameTitle = "") : base(_FrameTitle)
		{
			m_Lbl = CCommon.CreateTextLabel(Label);
			m_Entry = CCommon.CreateEntry("");
			// The handler is attached before any text is set, so a subclass override also sees
			// text that is assigned later in code.
			m_Entry.TextChanged += OnTextChangedListener;
			Main = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = { m_Lbl, m_Entry },
			};
		}


		/**
		*	OnTextChangedListener
		*/
		protected virtual void OnTextChangedListener(object sender, TextChangedEventArgs e)
		{
		}


		/**
		*	CreateContent
		*/
		protected override View CreateContent()
		{
			return Main;
		}
	}
}
