/*
 * Supplies a multi-line Xamarin.Forms Editor as the text control of an editable frame, filling in
 * the base class's text, read-only and change-event hooks. Every hook goes through
 * GetOrCreateEditor, so whichever runs first builds the editor and all later calls share it.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using System;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
	public class CFrameContent_EditMultiLineText : CFrameContent_EditTextBase
	{
		Editor m_Editor;
		public CFrameContent_EditMultiLineText(PageBaseWithProgress _Parent, string _FrameTitle) : base(_Parent, _FrameTitle)
		{
		}
		Editor GetOrCreateEditor()
		{
			if (m_Editor == null)
				m_Editor = CCommon.CreateEditor("");
			return m_Editor;
		}
		protected override View GetOrCreateCtrl()
		{
			return GetOrCreateEditor();
		}
		protected override string GetText()
		{
			return GetOrCreateEditor().Text;
		}
		protected override void SetText(string Text)
		{
			GetOrCreateEditor().Text = Text;
		}
		protected override void SetReadOnly(bool bReadOnly)
		{
			GetOrCreateEditor().IsReadOnly = bReadOnly;
		}
		protected override bool GetReadOnly()
		{
			return GetOrCreateEditor().IsReadOnly;
		}
		/// <summary>
		/// The handler is attached to the editor itself, so it is raised for user edits and for
		/// text assigned through SetText.
		/// </summary>
		public override void AddTextChanged(EventHandler<TextChangedEventArgs> Handler)
		{
			GetOrCreateEditor().TextChanged += Handler;
		}
	}
}
