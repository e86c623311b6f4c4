/*
 * Shows a block of text in a frame as one label. The text is stored at construction and its line
 * breaks are normalized to "\n". CreateContent builds the label through the overridable
 * CreateLabel and keeps it in m_Label.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Pages;
using Xamarin.Forms;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public class CFrameContent_SimpleText : CFrameContent
    {
        /// <summary>
        /// Passes the lines to CCommon.Concat with "\n" as separator, then chains to the main
        /// constructor.
        /// </summary>
        public CFrameContent_SimpleText(PageBaseWithProgress _Parent, String _FrameTitle, IEnumerable<string> Texte) : this(_Parent, _FrameTitle, CCommon.Concat(Texte, "\n"))
        {
        }

        protected String m_ContentText = "";
        public Label m_Label;

        /// <summary>
        /// Read only when CreateLabel runs, so changing it after the label exists does not recolor
        /// that label.
        /// </summary>
        public Color m_TextColor = MFColors.m_ColorForeground;
        public CFrameContent_SimpleText(PageBaseWithProgress _Parent, String _FrameTitle = "", String _Text = "") : base(_Parent, _FrameTitle)
        {
            m_ContentText = _Text;
        }

        protected virtual string GetText()
        {
            return m_ContentText;
        }

        string GetTextMitNewLine()
        {
            string Text = GetText();
            // Replacing "\r\n" before a lone "\r" matters: "a\r\nb" becomes "a\nb", whereas the
            // reverse order would give "a\n\nb".
            if (Text.IndexOf('\r') >= 0)
            {
                return Text.Replace("\r\n", "\n").Replace("\r", "\n");
            }
            return Text;
        }
        protected virtual Label CreateLabel()
        {
            Label lbl = CCommon.CreateTextLabel(GetTextMitNewLine());
            lbl.TextColor = m_TextColor;
            return lbl;
        }

        protected override View CreateContent()
        {
            m_Label = CreateLabel();
            return m_Label;
        }
    }
}
