/*
 * A named date range with start and end T_Datum values that Enthaelt treats as inclusive, plus
 * display text. Static factories compute common ranges from T_Datum.Now: single days, seven-day
 * weeks, calendar months, quarters and years. Two more factories give wide ranges from 1.1.2000 to
 * the end of next year. Each factory first adjusts the start, then builds the end from it with the
 * T_Datum copy constructor and moves only the end. Enthaelt tests a date against both bounds; a
 * range flagged as Gesamt contains every date.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CZeitbereich
    {
        public T_Datum m_Von;
        public T_Datum m_Bis;
        public String m_Text;
        /// <summary>
        /// Only FreieEingabe sets this flag, and nothing in this class reads it; m_IstGesamt makes
        /// Enthaelt skip the bounds.
        /// </summary>
        public bool m_IstFreieEingabe;
        public bool m_IstGesamt;

        public CZeitbereich(String _Text, T_Datum _von, T_Datum _bis)
        {
            m_Von = _von;
            m_Bis = _bis;
            m_Text = _Text;
        }

        static public CZeitbereich Gestern()
        {
            var _von = T_Datum.Now;
            _von.Decr();

            var _bis = new T_Datum(_von);

            return new CZeitbereich("gestern", _von, _bis);
        }

        static public CZeitbereich Heute()
        {
            var _von = T_Datum.Now;
            var _bis = new T_Datum(_von);
            return new CZeitbereich("heute", _von, _bis);
        }


        static public CZeitbereich Morgen()
        {
            var _von = T_Datum.Now;
            _von.Incr();

            var _bis = new T_Datum(_von);

            return new CZeitbereich("morgen", _von, _bis);
        }

        static public CZeitbereich LetzteWoche()
        {
            var _von = T_Datum.Now;
            _von.DecrementUntilMonday();
            // The week range always spans seven days, start and start+6. Subtracting 7 after
            // DecrementUntilMonday shifts it back a whole week.
            _von.Sub(7);

            var _bis = new T_Datum(_von);
            _bis.Add(6);

            return new CZeitbereich("letzte Woche", _von, _bis);
        }

        static public CZeitbereich DieseWoche()
        {
            var _von = T_Datum.Now;
            _von.DecrementUntilMonday();

            var _bis = new T_Datum(_von);
            _bis.Add(6);

            return new CZeitbereich("diese Woche", _von, _bis);
        }

        static public CZeitbereich NaaechsteWoche()
        {
            var _von = T_Datum.Now;
            _von.DecrementUntilMonday();
            _von.Add(7);

            var _bis = new T_Datum(_von);
            _bis.Add(6);

            return new CZeitbereich("nächste Woche", _von, _bis);
        }


        static public CZeitbereich LetzterMonat()
        {

            var _von = T_Datum.Now;
            // The day is set to 1 before the month changes, so a day such as 31 never meets a
            // shorter month. In January, Monat becomes 0 and wraps to December of the previous
            // year.
            _von.Tag = 1;
            _von.Monat--;
            if (_von.Monat == 0)
            {
                _von.Monat = 12;
                _von.Jahr--;
            }

            var _bis = new T_Datum(_von);
            // Both dates share the same month and year here, so the length of _von's month is the
            // last day of _bis's month.
            _bis.Tag = _von.GetAnzahlTageMonat();

            return new CZeitbereich("letzter Monat", _von, _bis);
        }

        static public CZeitbereich DieserMonat()
        {

            var _von = T_Datum.Now;
            _von.Tag = 1;

            var _bis = new T_Datum(_von);
            _bis.Tag = _von.GetAnzahlTageMonat();

            return new CZeitbereich("dieser Monat", _von, _bis);
        }

        static public CZeitbereich NaechsterMonat()
        {

            var _von = T_Datum.Now;
            _von.Tag = 1;
            // A December start reaches 13 and wraps to January of the next year.
            _von.Monat++;
            if (_von.Monat == 13)
            {
                _von.Monat = 1;
                _von.Jahr++;
            }
            var _bis = new T_Datum(_von);
            _bis.Tag = _von.GetAnzahlTageMonat();

            return new CZeitbereich("nächster Monat", _von, _bis);
        }

        private static CZeitbereich GetCurrentQuartal_H(String Text)
        {
            var _von = T_Datum.Now;
            _von.Tag = 1;
            // Integer division maps a month to the first month of its quarter. For August: (8-1)/3
            // = 2, then 2*3+1 = 7, so July.
            _von.Monat = ((_von.Monat - 1) / 3);
            _von.Monat = _von.Monat * 3 + 1;

            var _bis = new T_Datum(_von);
            _bis.Monat += 2;
            // The end month is start+2 with day 1 still in place; the day is then set to that
            // month's last day, so July gives September 30.
            _bis.Tag = _bis.GetAnzahlTageMonat();

            return new CZeitbereich(Text, _von, _bis);
        }

        static public CZeitbereich LetztesQuartal()
        {

            var Bereich = GetCurrentQuartal_H("letztes Quartal");
            // Both ends move back three months. From Q1 the start drops to -2 and is rewritten as
            // October to December of the previous year.
            Bereich.m_Von.Monat -= 3;
            Bereich.m_Bis.Monat -= 3;

            if (Bereich.m_Von.Monat <= 0)
            {
                Bereich.m_Von.Monat = 10;
                Bereich.m_Von.Jahr--;
                Bereich.m_Bis.Tag = 31;
                Bereich.m_Bis.Monat = 12;
                Bereich.m_Bis.Jahr = Bereich.m_Von.Jahr;
            }
            else
            {
                // The last day must be worked out again: from Q2 the end June 30 shifts to March
                // 30 and is corrected to March 31.
                Bereich.m_Bis.Tag = Bereich.m_Bis.GetAnzahlTageMonat();
            }

            return Bereich;
        }

        static public CZeitbereich DiesesQuartal()
        {
            return GetCurrentQuartal_H("dieses Quartal");

        }

        static public CZeitbereich NaechsterQuartal()
        {
            var Bereich = GetCurrentQuartal_H("nächstes Quartal");
            Bereich.m_Von.Monat += 3;
            Bereich.m_Bis.Monat += 3;
            // From Q4 the start becomes 13, so the range is rewritten as January 1 to March 31 of
            // the next year.
            if (Bereich.m_Von.Monat > 12)
            {
                Bereich.m_Von.Monat = 1;
                Bereich.m_Von.Jahr++;
                Bereich.m_Bis.Tag = 31;
                Bereich.m_Bis.Monat = 3;
                Bereich.m_Bis.Jahr = Bereich.m_Von.Jahr;
            }
            else
            {
                // From Q1 the end March 31 shifts to June 31 and is corrected to June 30 by this
                // line.
                Bereich.m_Bis.Tag = Bereich.m_Bis.GetAnzahlTageMonat();
            }

            return Bereich;
        }


        static public CZeitbereich LetztesJahr()
        {

            var _von = T_Datum.Now;
            _von.Tag = 1;
            _von.Monat = 1;
            // The year is decremented before _bis is copied, so both bounds fall in the previous
            // year.
            _von.Jahr--;

            var _bis = new T_Datum(_von);
            _bis.Tag = 31;
            _bis.Monat = 12;

            return new CZeitbereich("letztes Jahr", _von, _bis);
        }

        static public CZeitbereich DiesesJahr()
        {

            var _von = T_Datum.Now;
            _von.Tag = 1;
            _von.Monat = 1;

            var _bis = new T_Datum(_von);
            _bis.Tag = 31;
            _bis.Monat = 12;

            return new CZeitbereich("dieses Jahr", _von, _bis);
        }

        static public CZeitbereich NaechstesJahr()
        {

            var _von = T_Datum.Now;
            _von.Tag = 1;
            _von.Monat = 1;
            _von.Jahr++;

            var _bis = new T_Datum(_von);
            _bis.Tag = 31;
            _bis.Monat = 12;

            return new CZeitbereich("nächstes Jahr", _von, _bis);
        }

        static public CZeitbereich FreieEingabe()
        {
            // T_Datum here takes day, month and year in that order. The range runs from 1.1.2000
            // to 31.12 of the next year.
            return new CZeitbereich("Zeitbereich", new T_Datum(1, 1, 2000), new T_Datum(31, 12, T_Datum.Now.Jahr + 1)) { m_IstFreieEingabe = true };

        }
        static public CZeitbereich Gesamt()
        {
            return new CZeitbereich("Alles", new T_Datum(1, 1, 2000), new T_Datum(31, 12, T_Datum.Now.Jahr + 1)) { m_IstGesamt = true };

        }

        public bool Enthaelt(T_Datum Datum)
        {
            // A Gesamt range ignores its bounds, so dates before 2000 or after its end still
            // match.
            if (this.m_IstGesamt) return true;

            // A negative result from Compare means before and a positive one means after, so dates
            // equal to m_Von or m_Bis count as inside.
            if (Datum.Compare(this.m_Von) < 0) return false;
            if (Datum.Compare(this.m_Bis) > 0) return false;

            return true;
        }

    }

}
