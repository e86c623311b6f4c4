/*
 * Callback with no arguments, raised when playback has stopped.
 */
using ObbeNex.Pages;

namespace ObbeNex.SoundRecording
{
    public delegate void T_OnPlayStopped();
}
