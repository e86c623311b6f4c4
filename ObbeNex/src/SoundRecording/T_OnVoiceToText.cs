/*
 * Speech-to-text callback that receives the new text and whether that text is final.
 */
using ObbeNex.Pages;
using System;

namespace ObbeNex.SoundRecording
{
    public delegate void T_OnVoiceToText(String NewText, bool bFinal);
}
