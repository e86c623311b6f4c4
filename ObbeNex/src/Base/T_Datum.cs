/*
 * Holds a calendar date in three public int fields and does all date arithmetic, weekday and ISO
 * week work by converting to a DateTime and back. Conversion to and from text uses the 8-digit
 * "yyyyMMdd" form, with parsing that checks the date fully before changing any field. Since
 * GetDateTime builds a DateTime from the fields, any method that calls it needs a valid date
 * first.
 */
using System;
using System.Globalization;

namespace ObbeNex.Base
{
    /// <summary>
    /// Kalenderdatum als veränderbares Objekt. Tag, Monat, Jahr sind Felder (sie werden als out-Parameter gelesen);
    /// Aufrufer dürfen Monat/Jahr direkt ändern und korrigieren einen Überlauf selbst.
    /// XML-Form: "yyyyMMdd" (8 Ziffern ohne Trenner), passend zum Zeitstempel "yyyyMMddHHmmss"
    /// von XmlElementDataValueZeitstempel. ToString() liefert "dd.MM.yyyy".
    /// </summary>
    public class T_Datum
    {
        public int Tag;
        public int Monat;
        public int Jahr;

        /// <summary>
        /// Indexed by month minus one; the static GetMonatAlsLangtext range-checks before indexing.
        /// </summary>
        static readonly string[] m_MonatLangtext = { "Januar", "Februar", "März", "April", "Mai", "Juni",
            "Juli", "August", "September", "Oktober", "November", "Dezember" };

        /// <summary>
        /// Ohne Angabe ist das Datum der heutige Tag.
        /// </summary>
        public T_Datum()
        {
            SetCurrent();
        }
        public T_Datum(T_Datum Other)
        {
            CopyFrom(Other);
        }
        public T_Datum(int _Tag, int _Monat, int _Jahr)
        {
            Tag = _Tag;
            Monat = _Monat;
            Jahr = _Jahr;
        }

        /// <summary>
        /// Jeder Aufruf liefert ein neues Objekt (Aufrufer ändern es).
        /// </summary>
        public static T_Datum Now
        {
            get { return new T_Datum(); }
        }

        public void SetCurrent()
        {
            InitFrom(DateTime.Now);
        }
        public void CopyFrom(T_Datum Other)
        {
            Tag = Other.Tag;
            Monat = Other.Monat;
            Jahr = Other.Jahr;
        }
        public void InitFrom(T_Datum Other)
        {
            CopyFrom(Other);
        }
        public void InitFrom(DateTime Value)
        {
            Tag = Value.Day;
            Monat = Value.Month;
            Jahr = Value.Year;
        }
        public DateTime GetDateTime()
        {
            // Throws ArgumentOutOfRangeException when the fields do not form a real date, for
            // example Monat 13 after a caller's direct change; Add, the weekday and the week
            // number share this precondition.
            return new DateTime(Jahr, Monat, Tag);
        }

        /// <summary>
        /// &lt;0, 0, &gt;0 wie string.Compare: erst Jahr, dann Monat, dann Tag.
        /// </summary>
        public int Compare(T_Datum Other)
        {
            if (Jahr != Other.Jahr) return Jahr.CompareTo(Other.Jahr);
            if (Monat != Other.Monat) return Monat.CompareTo(Other.Monat);
            return Tag.CompareTo(Other.Tag);
        }

        public void Add(int Tage)
        {
            // Going through DateTime carries overflow into month and year: 31.01.2024 plus 1 gives
            // 01.02.2024, and 01.01.2024 minus 1 gives 31.12.2023.
            InitFrom(GetDateTime().AddDays(Tage));
        }
        public void Sub(int Tage)
        {
            Add(-Tage);
        }
        public void Incr()
        {
            Add(1);
        }
        public void Decr()
        {
            Add(-1);
        }
        public void DecrementUntilMonday()
        {
            // Ends within at most 6 steps because the weekday cycles; a Sunday steps back 6 days
            // to the Monday of its ISO week, and a Monday stays as it is.
            while (GetWochenTag() != 1)
                Decr();
        }
        public void IncrementUntilSunday()
        {
            // A Sunday stays as it is; a Monday moves forward 6 days.
            while (GetWochenTag() != 0)
                Incr();
        }

        public int GetAnzahlTageMonat()
        {
            return DateTime.DaysInMonth(Jahr, Monat);
        }
        /// <summary>
        /// Kalenderwoche nach ISO 8601 (Woche mit dem ersten Donnerstag ist KW 1).
        /// </summary>
        public int GetKalenderwoche()
        {
            return ISOWeek.GetWeekOfYear(GetDateTime());
        }
        /// <summary>
        /// 0 = Sonntag, 1 = Montag ... 6 = Samstag.
        /// </summary>
        public int GetWochenTag()
        {
            return (int)GetDateTime().DayOfWeek;
        }

        public string GetMonatAlsLangtext()
        {
            return GetMonatAlsLangtext(Monat);
        }
        public static string GetMonatAlsLangtext(int Monat)
        {
            if (Monat < 1 || Monat > 12)
                return "";
            return m_MonatLangtext[Monat - 1];
        }

        public string GetXMLString()
        {
            // For example, 5 March 2024 gives "20240305".
            return string.Format("{0:0000}{1:00}{2:00}", Jahr, Monat, Tag);
        }
        public CSuccessResult InitFromXMLString(string Val)
        {
            if (Val == null || Val.Length != 8)
                return CSuccessResult.Fehler("Datum {0} hat nicht 8 Ziffern", Val);
            int ID = 0, _Jahr, _Monat, _Tag;
            // The parts are read as 4, 2 and 2 characters, in year, month, day order.
            CSuccessResult Res = CCommon.GetPart(Val, ref ID, 4, out _Jahr);
            // After a failed part the later values are set to 0 only so they are definitely
            // assigned; the error is returned below.
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Monat); else _Monat = 0;
            if (CSuccessResult.Success(Res)) Res = CCommon.GetPart(Val, ref ID, 2, out _Tag); else _Tag = 0;
            if (!CSuccessResult.Success(Res))
                return Res;
            // The month is range-checked before DaysInMonth so that call cannot throw; 20230229 is
            // rejected while 20240229 passes.
            if (_Jahr < 1 || _Monat < 1 || _Monat > 12 || _Tag < 1 || _Tag > DateTime.DaysInMonth(_Jahr, _Monat))
                return CSuccessResult.Fehler("Datum {0} ist ungültig", Val);
            // Fields are assigned only after every check, so a failed parse leaves the date
            // unchanged.
            Jahr = _Jahr;
            Monat = _Monat;
            Tag = _Tag;
            return CSuccessResult.OK();
        }

        public override string ToString()
        {
            // For example, 5 March 2024 gives "05.03.2024", day first unlike the XML form.
            return string.Format("{0:00}.{1:00}.{2:0000}", Tag, Monat, Jahr);
        }
    }
}
