/*
 * Abstract base for map locations that render themselves as one separator-joined string.
 * Subclasses supply GetLocationGoogleString, and HasAddress and the URI-escaped variant both build
 * on it.
 */
using System;
using System.Text;

using Xamarin.Forms;

namespace PlattformSpecific
{
    public abstract class CMapLocationBaseHelperPlattform
    {
        public const string DefaultKommaTrenner = ", ";

        protected static void AddAdressPart(StringBuilder sb, string Value, string Trenner)
        {
            // Blank or null parts are skipped, and the separator is added only between parts, so
            // parts A, empty, C with ", " give "A, C".
            if (String.IsNullOrWhiteSpace(Value))
                return;
            if (sb.Length > 0)
                sb.Append(Trenner);
            sb.Append(Value);
        }

        public bool HasAddress()
        {
            var sGoogleAdresse = GetLocationGoogleString(DefaultKommaTrenner);
            return 0 < sGoogleAdresse.Length;
        }

        public string GetLocationGoogleString_EscapedUri(string Trenner)
        {
            var s = GetLocationGoogleString(Trenner);
            return Uri.EscapeUriString(s);
        }

        public abstract string GetLocationGoogleString(string Trenner);

    }
}
