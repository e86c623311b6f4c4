using System.Collections.Generic;
using ObbeNex.AssistentBase;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;

namespace VelviRex.Droid
{
    /// <summary>
    /// Datenaktualisierung der App: nach Verbindungstest und Zugangsrechten die Elementbibliotheken (.XELEM im
    /// Ordner Elemente, gelesen von CHerstellerDocCache) und die Liste der sonstigen Dateien.
    /// </summary>
    public class CAssistentSchritt_Datenaktualisierung_VelviRex : CAssistentSchritt_Datenaktualisierung
    {
        public CAssistentSchritt_Datenaktualisierung_VelviRex(CAssistentMainPage _Parent) : base(_Parent, "Aktualisierung")
        {
        }

        public static void ErzeugeAktualisierungen(CAssistentSchritt_DatenaktualisierungBase Parent, List<CDatenaktualisierungBase> Array)
        {
            var Elemente = new CDatenaktualisierung_Dateiliste_Elemente(Parent);
            Array.Add(Elemente);
            Array.Add(new CDatenaktualisierung_StammdatenDateiContent_Elemente(Parent, Elemente));
            Array.Add(new CDatenaktualisierung_Dateiliste_SonstDateien(Parent));
        }

        protected override void AppendAktualisierungen(List<CDatenaktualisierungBase> Array)
        {
            ErzeugeAktualisierungen(this, Array);
        }
    }
}
