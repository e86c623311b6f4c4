/*
 * Holds a time of day as three public fields, checks its range, orders two times field by field,
 * and converts to and from the six-digit XML text.
 */
using System;

namespace ObbeNex.Base
{
    /// <summary>
    /// Uhrzeit als veränderbares Objekt (Felder, da sie als out-Parameter gelesen werden).
    /// XML-Form: "HHmmss" (6 Ziffern ohne Trenner), passend zum Zeitstempel "yyyyMMddHHmmss".
    /// </summary>
    public class T_Zeit
    {
        public int Stunde;
        public int Minute;
        public int Sekunde;

        public T_Zeit()
        {
        }
        public T_Zeit(int _Stunde, int _Minute, int _Sekunde)
        {
            Stunde = _Stunde;
            Minute = _Minute;
            Sekunde = _Sekunde;
        }

        /// <summary>
        /// Accepts 00:00:00 through 23:59:59; hour 24 or second 60 is rejected.
        /// </summary>
        public bool IsValid()
        {
            return Stunde >= 0 && Stunde < 24 && Minute >= 0 && Minute < 60 && Sekunde >= 0 && Sekunde < 60;
        }

        public int Compare(T_Zeit Other)
        {
            // Hours decide first, then minutes, then seconds.
            if (Stunde != Other.Stunde) return Stunde.CompareTo(Other.Stunde);
            if (Minute != Other.Minute) return Minute.CompareTo(Other.Minute);
            return Sekunde.CompareTo(Other.Sekunde);
        }

        public string GetXMLString()
        {
            // Each part is padded to two digits, e.g. 9:05:07 gives "090507".
            return string.Format("{0:00}{1:00}{2:00}", Stunde, Minute, Sekunde);
        }
        public CSuccessResult InitFromXMLString(string Val)
        {
            if (Val == null || Val.Length != 6)
                return CSuccessResult.Fehler("Zeit {0} hat nicht 6 Ziffern", Val);
            int ID = 0;
            // The three two-digit parts are read in turn from the shared position ID. The first
            // failing part skips the remaining reads, and its result is returned.
            CSuccessResult Res = CCommon.GetPart(Val, ref ID, 2, out int _Stunde);
            int _Minute = 0, _Sekunde = 0;
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Minute);
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Sekunde);
            if (!CSuccessResult.Success(Res))
                return Res;
            var Zeit = new T_Zeit(_Stunde, _Minute, _Sekunde);
            if (!Zeit.IsValid())
                return CSuccessResult.Fehler("Zeit {0} ist ungültig", Val);
            // Fields are set only after parsing and IsValid succeed, so a rejected text such as
            // "246000" leaves the previous time unchanged.
            Stunde = _Stunde;
            Minute = _Minute;
            Sekunde = _Sekunde;
            return CSuccessResult.OK();
        }
    }
}
