using System;

namespace ObbeNex.Base
{
    /// <summary>
    /// Zeitdauer in Stunden, Minuten, Sekunden (Stunden unbegrenzt).
    /// XML-Form: Stunden (mindestens 2 Ziffern), dann "mmss", z.B. 125 h 3 min 9 s = "1250309";
    /// die letzten 4 Ziffern sind immer Minuten und Sekunden.
    /// </summary>
    public class T_ZeitSpanne
    {
        public int Stunden;
        public int Minuten;
        public int Sekunden;

        public T_ZeitSpanne()
        {
        }
        public T_ZeitSpanne(int _Stunden, int _Minuten, int _Sekunden)
        {
            Stunden = _Stunden;
            Minuten = _Minuten;
            Sekunden = _Sekunden;
        }

        public int GetGesamtSekunden()
        {
            return (Stunden * 60 + Minuten) * 60 + Sekunden;
        }

        public int Compare(T_ZeitSpanne Other)
        {
            return GetGesamtSekunden().CompareTo(Other.GetGesamtSekunden());
        }

        /// <summary>
        /// Rundet die Gesamtdauer auf ganze Minuten (ab 30 s aufwärts) und verteilt sie auf Stunden und Minuten.
        /// </summary>
        public void RundeSekundenAufGanzeMinuten()
        {
            int GesamtMinuten = (GetGesamtSekunden() + 30) / 60;
            Stunden = GesamtMinuten / 60;
            Minuten = GesamtMinuten % 60;
            Sekunden = 0;
        }

        public string GetXMLString()
        {
            return string.Format("{0:00}{1:00}{2:00}", Stunden, Minuten, Sekunden);
        }
        public CSuccessResult InitFromXMLString(string Val)
        {
            if (Val == null || Val.Length < 6)
                return CSuccessResult.Fehler("Zeitspanne {0} hat weniger als 6 Ziffern", Val);
            int ID = 0;
            CSuccessResult Res = CCommon.GetPart(Val, ref ID, Val.Length - 4, out int _Stunden);
            int _Minuten = 0, _Sekunden = 0;
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Minuten);
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Sekunden);
            if (!CSuccessResult.Success(Res))
                return Res;
            if (_Stunden < 0 || _Minuten >= 60 || _Sekunden >= 60)
                return CSuccessResult.Fehler("Zeitspanne {0} ist ungültig", Val);
            Stunden = _Stunden;
            Minuten = _Minuten;
            Sekunden = _Sekunden;
            return CSuccessResult.OK();
        }
    }
}
