/*
 * Error-message variant of the simple text frame that switches the text color to red when the
 * heading is created; both constructors pass straight through.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Pages;
using Xamarin.Forms;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public class CFrameContent_SimpleText_Fehlemeldung : CFrameContent_SimpleText
    {
        public CFrameContent_SimpleText_Fehlemeldung(PageBaseWithProgress _Parent, String _FrameTitle, IEnumerable<string> Texte) : base(_Parent, _FrameTitle, Texte)
        {
        }
        public CFrameContent_SimpleText_Fehlemeldung(PageBaseWithProgress _Parent, String _FrameTitle = "", String _Text = "") : base(_Parent, _FrameTitle, _Text)
        {
        }

        /// <summary>
        /// The red only reaches the content label if this runs before CreateLabel reads
        /// m_TextColor.
        /// </summary>
        public override Label CreateUeberschrift()
        {
            m_TextColor = Color.Red;
            return base.CreateUeberschrift();
        }
    }
}
