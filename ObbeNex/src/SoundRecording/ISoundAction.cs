/*
 * Receiver of sound results: it exposes its hosting page and accepts a recorded file path or
 * recognized text.
 */
using ObbeNex.Base;
using ObbeNex.Pages;

namespace ObbeNex.SoundRecording
{
    public interface ISoundAction
    {
        PageBaseWithProgress GetMainParent();

        void AddSoundFromFile(CRelPath curFilename);

        void AddText(string currentText);
    }
}
