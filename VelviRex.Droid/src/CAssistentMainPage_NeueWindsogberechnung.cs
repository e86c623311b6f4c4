using ObbeNex.AssistentBase;
using FenbeVan.Assistenten;
using DalbeBex.Assistenten;

namespace VelviRex.Droid
{
    /// <summary>
    /// Neue Windsogberechnung: Projektname und BV, Dachtyp mit Grundriss, Traufseite, Neigungen und Werten,
    /// Ort (Geodaten), dann die Windsogparameter, deren Windzone und Geländehöhe der Ort vorbelegt.
    /// </summary>
    public class CAssistentMainPage_NeueWindsogberechnung : CAssistentMainPage_NewDocument
    {
        public CAssistentSchritt_DachtypWahl m_DachtypWahl;
        public CAssistentSchritt_Geodaten_Binary m_Geodaten;
        public CAssistentSchritte_WindsogParameter_New m_WindsogParameter;

        public CAssistentMainPage_NeueWindsogberechnung(CWindsogDocument _Doc) : base(_Doc)
        {
            m_DachtypWahl = CAssistentSchritt_DachtypWahl.AddToAssistent(_Doc.GetDachtypArt(), this);
            m_Schritte.Add(m_Geodaten = new CAssistentSchritt_Geodaten_Binary(this));
            m_WindsogParameter = new CAssistentSchritte_WindsogParameter_New(this, m_DachtypWahl);
            m_WindsogParameter.AttachTo(m_Geodaten);
        }
    }
}
