/*
 * Simple text frame whose label runs an action on a tap gesture, optionally styled as a link with
 * a press effect.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Pages;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    class CFrameContent_SimpleText_MitTap : CFrameContent_SimpleText
    {
        int m_TapCount;
        Action m_TapAction;
        /// <summary>
        /// Must be set before the label is created, since CreateLabel and the tap command both read
        /// it.
        /// </summary>
        public bool m_bShowAsLink;
        public CFrameContent_SimpleText_MitTap(PageBaseWithProgress _Parent, string _FrameTitle, string _Text, int _TapCount, Action _TapAction) : base(_Parent, _FrameTitle, _Text)
        {
            m_TapCount = _TapCount;
            m_TapAction = _TapAction;
        }

        protected override Label CreateLabel()
        {
            Label lbl = base.CreateLabel();
            if (m_bShowAsLink)
            {
                lbl.TextColor = MFColors.m_MFBlau;
                lbl.BackgroundColor = Xamarin.Forms.Color.Transparent;
            }
            // In link mode the press animation is awaited before the action runs; a null action is
            // skipped.
            Command Cmd = new Command(async () =>
            {
                if (m_bShowAsLink)
                {
                    await CCommon.ShowPress(lbl);
                }
                m_TapAction?.Invoke();
            });
            // m_TapCount is the number of taps the gesture needs, e.g. 2 for a double tap.
            lbl.GestureRecognizers.Add(new TapGestureRecognizer { NumberOfTapsRequired = m_TapCount, Command = Cmd });
            return lbl;
        }
    }
}
