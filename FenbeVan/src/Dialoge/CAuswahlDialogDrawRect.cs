/*
 * Keeps one entry of a selection dialog: its drawing rectangles, a selected flag, and an image or
 * error message. The image and message are always read and written together under one lock, so a
 * reader never sees one of them updated without the other.
 */
using SkiaSharp;

namespace FenbeVan.Dialoge
{
    public class CAuswahlDialogDrawRect
    {
        internal SKRect m_DrawRect;
        internal SKRect m_LastDrawRect;
        public bool m_bSelected;

        private string m_Fehlermeldung;
        private SKImage m_Image;
        private object _lock = new object();

        public CAuswahlDialogDrawRect()
        {
        }
        internal void SetData(string _Fehlermeldung, SKImage _Image)
        {
            lock (_lock)
            {
                m_Image = _Image;
                m_Fehlermeldung = _Fehlermeldung;
            }
        }
        public void GetData(out string _Fehlermeldung, out SKImage _Image)
        {
            lock (_lock)
            {
                _Image = m_Image;
                _Fehlermeldung = m_Fehlermeldung;
            }
        }
        internal bool HasImage()
        {
            lock (_lock)
            {
                // True when either an image or a non-empty error message is present, so an entry
                // that holds only an error counts as having content.
                return (m_Image != null) || !string.IsNullOrEmpty(m_Fehlermeldung);
            }
        }
        /// <summary>
        /// Empty hook that subclasses can override to draw extra content inside DrawRect.
        /// </summary>
        public virtual void OnDrawZusatz(SKCanvas canvas, SKRect DrawRect)
        {
        }
    }
}
