using DalbeBex;
using ObbeNex.Base;

namespace VelviRex.Droid
{
    /// <summary>
    /// Ansicht einer Windsogberechnung mit dem Menü "Aktualisieren" der App; nach der Aktualisierung lädt die
    /// Ansicht ihr Dokument neu.
    /// </summary>
    public class CWindsogView : CBaseWindsogView
    {
        public CWindsogView(CWindsogDocument _Doc) : base(_Doc)
        {
            m_AktualisierungDirect = new CAktualisierungDirect();
        }

        protected override CDatenstandInfo GetDatenstandInfo()
        {
            return CInfoUeberDatenstand.Current.m_Elemente;
        }
    }
}
