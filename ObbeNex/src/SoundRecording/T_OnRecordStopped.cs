/*
 * Callback with no arguments, raised when a recording has stopped.
 */
using ObbeNex.Pages;

namespace ObbeNex.SoundRecording
{
    public delegate void T_OnRecordStopped();
}
