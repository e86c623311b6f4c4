/*
 * Supplies a single-line Xamarin.Forms Entry as the text control of an editable frame, filling in
 * the base class's text, read-only and change-event hooks. Every hook goes through
 * GetOrCreateEntry, so whichever runs first builds the entry and all later calls share it.
 */
using System;
using ObbeNex.Base;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
	public class CFrameContent_EditSingleLineText : CFrameContent_EditTextBase
	{
		Entry m_Entry;

		public CFrameContent_EditSingleLineText(PageBaseWithProgress _Parent, string _FrameTitle) : base(_Parent, _FrameTitle)
		{
		}

		Entry GetOrCreateEntry()
		{
			if (m_Entry == null)
				m_Entry = CCommon.CreateEntry("");
			return m_Entry;
		}

		protected override View GetOrCreateCtrl()
		{
			return GetOrCreateEntry();
		}

		protected override string GetText()
		{
			return GetOrCreateEntry().Text;
		}

		protected override void SetText(string Text)
		{
			GetOrCreateEntry().Text = Text;
		}

		protected override void SetReadOnly(bool bReadOnly)
		{
			GetOrCreateEntry().IsReadOnly = bReadOnly;
		}

		protected override bool GetReadOnly()
		{
			return GetOrCreateEntry().IsReadOnly;
		}

		/// <summary>
		/// The handler is attached to the entry itself, so it is raised for user edits and for text
		/// assigned through SetText.
		/// </summary>
		public override void AddTextChanged(EventHandler<TextChangedEventArgs> Handler)
		{
			GetOrCreateEntry().TextChanged += Handler;
		}
	}
}
