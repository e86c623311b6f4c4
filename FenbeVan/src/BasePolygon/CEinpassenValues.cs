/*
 * Holds view fit state: a computed base scale and integer draw offset, plus a manual zoom factor
 * and pan offset laid on top. GetScale multiplies the two scales and the translation getters add
 * the two offsets. Clone copies all six fields, so a saved view stays apart from later changes.
 */
namespace FenbeVan.BasePolygon
{
    public class CEinpassenValues
    {
        public int DrawTranslationX = 0;
        public int DrawTranslationY = 0;

        public double CurrentScale = 50;   // Berechnet

        public double m_Zoom = 1.00;   // Manuell veränderbar
        public double m_ZoomTranslationX = 0;   // Manuell veränderbar
        public double m_ZoomTranslationY = 0;   // Manuell veränderbar

        public CEinpassenValues Clone()
        {
            return new CEinpassenValues
            {
                CurrentScale = CurrentScale,
                DrawTranslationX = DrawTranslationX,
                DrawTranslationY = DrawTranslationY,
                m_Zoom = m_Zoom,
                m_ZoomTranslationX = m_ZoomTranslationX,
                m_ZoomTranslationY = m_ZoomTranslationY
            };
        }

        /// <summary>
        /// Example: a CurrentScale of 50 with an m_Zoom of 2 gives 100.
        /// </summary>
        public double GetScale()
        {
            return CurrentScale * m_Zoom;
        }

        public double GetTranslationX()
        {
            return DrawTranslationX + m_ZoomTranslationX;
        }

        public double GetTranslationY()
        {
            return DrawTranslationY + m_ZoomTranslationY;
        }
    }
}
