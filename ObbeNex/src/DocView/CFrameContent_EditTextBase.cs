/*
 * Base for frame contents built around one editable text control, with the subclass supplying the
 * control and its text, read-only and change-event access.
 */
using System;
using ObbeNex.Base;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
	public abstract class CFrameContent_EditTextBase : CFrameContent
	{
		protected abstract View GetOrCreateCtrl();
		protected abstract void SetText(string Text);
		protected abstract string GetText();
		protected abstract void SetReadOnly(bool bReadOnly);
		protected abstract bool GetReadOnly();
		public abstract void AddTextChanged(EventHandler<TextChangedEventArgs> Handler);

		/// <summary>
		/// Although named like fields, these are properties that read and write the subclass's
		/// control directly, so no value is cached here.
		/// </summary>
		public string m_Text
		{
			get { return GetText(); }
			set { SetText(value); }
		}
		public bool m_bIsReadOnly
		{
			get{ return GetReadOnly(); }
			set{ SetReadOnly(value); }
		}
		public CFrameContent_EditTextBase(PageBaseWithProgress _Parent, string _FrameTitle) : base(_Parent,_FrameTitle)
		{
		}

		/// <summary>
		/// The frame content is the same control the properties use, so text set before or after
		/// content creation ends up in one place.
		/// </summary>
		protected override View CreateContent()
		{
			return GetOrCreateCtrl();
		}
	}
}
