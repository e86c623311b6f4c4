using System;
using ObbeNex.Base;

namespace VelviRex.Droid
{
    /// <summary>
    /// Datenstand der App (in den App-Einstellungen unter "InfoDatenstand"): je Aufgabe der Datenaktualisierung,
    /// die ihren Stand meldet, ein Eintrag mit letzter erfolgreicher Aktualisierung. Gespeichert wird nach jeder
    /// Aktualisierung (CAktualisierungDirect).
    /// </summary>
    public class CInfoUeberDatenstand : CInfoUeberDatenstandBase
    {
        public CDatenstandInfo m_Elemente;
        public CDatenstandInfo m_SonstDateien;

        private static Lazy<CInfoUeberDatenstand> _Current = new Lazy<CInfoUeberDatenstand>(CreateCurrent);

        public static CInfoUeberDatenstand Current => _Current.Value;

        private static CInfoUeberDatenstand CreateCurrent()
        {
            var Info = new CInfoUeberDatenstand();
            Info.LoadNow();
            return Info;
        }

        private CInfoUeberDatenstand()
        {
            m_Elemente = AddDatenstandInfo("Elementbibliotheken", "Elem", CDatenaktualisierung_Dateiliste_Elemente.HabeZugangsrechtElemente);
            m_SonstDateien = AddDatenstandInfo("Sonstige Dateien", "SonstDat", CDatenaktualisierung_Dateiliste_SonstDateien.HabeZugangsrechtDokumente);
        }
    }
}
