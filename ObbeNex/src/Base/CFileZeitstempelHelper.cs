/*
 * Formats a date and time as fourteen digits with no separators: year, month, day, hour, minute
 * and second. A null date gives fourteen zeros, and a time of 9:05:00 gives the time part 090500.
 */
namespace ObbeNex.Base
{
    using System;

    public class CFileZeitstempelHelper
    {
        public static string GetAsString(DateTime? date)
        {
            int year   = date.HasValue ? date.Value.Year   : 0;
            long month = date.HasValue ? date.Value.Month  : 0;
            long day   = date.HasValue ? date.Value.Day    : 0;

            long hour  = date.HasValue ? date.Value.Hour   : 0;
            long min   = date.HasValue ? date.Value.Minute : 0;
            long sec   = date.HasValue ? date.Value.Second : 0;

            string Datum = string.Format("{0:0000}{1:00}{2:00}", year, month, day);
            string Zeit  = string.Format("{0:00}{1:00}{2:00}", hour, min, sec);

            return Datum + Zeit;
        }
    }
}
