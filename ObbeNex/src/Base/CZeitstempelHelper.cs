/*
 * Builds DateTime values by joining the date parts of a T_Datum or DateTime with the time parts of
 * a DateTime, T_Zeit or separate integers. The results lose milliseconds and have an unspecified
 * DateTimeKind. The DateTime constructor throws ArgumentOutOfRangeException for invalid parts,
 * such as day 30 in February or hour 24.
 */
using System;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace ObbeNex.Base
{
    public static class CZeitstempelHelper
    {
        public static DateTime SetDatum(DateTime Zeitstempel, T_Datum Other)
        {
            // Keeps the clock time of Zeitstempel to the second and takes the year, month and day
            // from Other.
            return new DateTime(Other.Jahr, Other.Monat, Other.Tag, Zeitstempel.Hour, Zeitstempel.Minute, Zeitstempel.Second);
        }

        public static DateTime SetTime(DateTime Zeitstempel, int hourOfDay, int minute, int second)
        {
            return new DateTime(Zeitstempel.Year, Zeitstempel.Month, Zeitstempel.Day, hourOfDay, minute, second);
        }

        public static DateTime SetTime(DateTime Zeitstempel, T_Zeit Zeit)
        {
            return SetTime(Zeitstempel, Zeit.Stunde, Zeit.Minute, Zeit.Sekunde);
        }
        public static DateTime GetFromDateTime(T_Datum other, T_Zeit zeit)
        {
            return new DateTime(other.Jahr, other.Monat, other.Tag,
                zeit.Stunde, zeit.Minute, zeit.Sekunde);
        }

    }
}
