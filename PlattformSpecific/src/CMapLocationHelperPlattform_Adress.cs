/*
 * Address form of a map location: it keeps four text parts and joins the non-blank ones with the
 * caller's separator.
 */
using System.Text;

namespace PlattformSpecific
{
    public class CMapLocationHelperPlattform_Adress : CMapLocationBaseHelperPlattform
    {
        private string Strasse, Plz, Ort, Land;

        public CMapLocationHelperPlattform_Adress(string _Strasse, string _Plz, string _Ort, string _Land)
        {
            Strasse = _Strasse;
            Plz = _Plz;
            Ort = _Ort;
            Land = _Land;
        }

        public override string GetLocationGoogleString(string Trenner)
        {
            var sbAdresse = new StringBuilder();
            // The order is Strasse, Plz, Ort, Land; a blank part drops out together with its
            // separator, so an object with only Ort set yields just Ort.
            AddAdressPart(sbAdresse, Strasse, Trenner);
            AddAdressPart(sbAdresse, Plz, Trenner);
            AddAdressPart(sbAdresse, Ort, Trenner);
            AddAdressPart(sbAdresse, Land, Trenner);
            return sbAdresse.ToString();
        }
    }
}
