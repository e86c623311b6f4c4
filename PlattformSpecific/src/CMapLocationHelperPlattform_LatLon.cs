using System;
using System.Globalization;
using System.Text;

namespace PlattformSpecific
{
    public class CMapLocationHelperPlattform_LatLon : CMapLocationBaseHelperPlattform
    {
        double m_Latitude, m_Longitude;

        public CMapLocationHelperPlattform_LatLon(double _Latitude, double _Longitude)
        {
            m_Latitude = _Latitude;
            m_Longitude = _Longitude;
        }

        private string DoubleToString(double Value)
        {
            // Always uses the decimal point and no grouping, whatever the device culture; with the
            // full precision and no trailing zeros, 1234.5 gives "1234.5".
            return String.Format(numberFormatInfo_Punkt, "{0:0.###############}", Value);
        }

        /// <summary>kann dann direkt fuer den Intent / die Url bei Google Maps verwendet werden</summary>
        public static NumberFormatInfo numberFormatInfo_Punkt = new NumberFormatInfo
        {
            NumberDecimalSeparator = ".",   // statt dem Komma
            NegativeSign = "-",
            NumberNegativePattern = 1,
            NumberGroupSeparator = ""       // wird uebersprungen
        };


        public override string GetLocationGoogleString(string Trenner)
        {
            var sbAdresse = new StringBuilder();
            AddAdressPart(sbAdresse, DoubleToString(m_Latitude), Trenner);
            AddAdressPart(sbAdresse, DoubleToString(m_Longitude), Trenner);
            return sbAdresse.ToString();
        }

        public string GetLocationUri()
        {
            // Stays null until Initialize has set a map helper, and then an empty string is
            // returned.
            var li = CPlattformSpecific.Current.m_MapLocationHelper;
            if (li == null)
            	return "";
            return li.GetLocationUri(this);
        }
    }
}
