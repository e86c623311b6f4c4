/*
 * Shows one text label as a frame body. The text comes from the overridable GetText, so a subclass
 * can compute it, and UpdateText re-reads it into the existing label.
 */
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen Text anzeigt
	/// </summary>
	public class CDialogFrame_SimpleText : CDialogFrame
	{
		public string	m_Text;
		private Label	m_Label;

		/**
		*	CDialogFrame_SimpleText
		*/
		public CDialogFrame_SimpleText(string _FrameTitle = "", string _Text = "") : base(_FrameTitle)
		{
			m_Text = _Text;
		}

		/**
		*	GetText
		*/
		protected virtual string GetText()
		{
			return m_Text;
		}

		/**
		*	CreateContent
		*/
		protected override View CreateContent()
		{
			m_Label = CCommon.CreateTextLabel(GetText());

			return m_Label;
		}

		/**
		*	UpdateText
		*/
		public void UpdateText()
		{
			// The label exists only after CreateContent, so before that UpdateText does nothing
			// and the text is read when the content is first created.
			if (m_Label != null)
			{
				m_Label.Text = GetText();
			}
		}
	}
}
