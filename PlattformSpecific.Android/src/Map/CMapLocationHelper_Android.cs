using System;
using Xamarin.Forms;

namespace PlattformSpecific.Android.Map
{
    /// <summary>
    /// Karten-Links für Android: "geo:" zeigt Adresse oder Position in der Karten-App,
    /// "google.navigation:" startet die Navigation dorthin; geöffnet wird per ACTION_VIEW (Device.OpenUri).
    /// </summary>
    public class CMapLocationHelper_Android : IMapLocationHelper
    {
        public string GetLocationUri(CMapLocationHelperPlattform_Adress Helper)
        {
            if (!Helper.HasAddress())
                return "";
            return "geo:0,0?q=" + Helper.GetLocationGoogleString_EscapedUri(CMapLocationBaseHelperPlattform.DefaultKommaTrenner);
        }

        public string GetNavigationUri(CMapLocationHelperPlattform_Adress Helper)
        {
            if (!Helper.HasAddress())
                return "";
            return "google.navigation:q=" + Helper.GetLocationGoogleString_EscapedUri(CMapLocationBaseHelperPlattform.DefaultKommaTrenner);
        }

        public string GetLocationUri(CMapLocationHelperPlattform_LatLon Helper)
        {
            // "geo:lat,lon?q=lat,lon" setzt zusätzlich eine Markierung auf die Position.
            var sPosition = Helper.GetLocationGoogleString(",");
            return "geo:" + sPosition + "?q=" + sPosition;
        }

        /// <summary>
        /// Liefert "" bei Erfolg, sonst den Fehlertext (wird als Toast gezeigt).
        /// </summary>
        public string OpenMapsUri(string MapsUri)
        {
            if (string.IsNullOrWhiteSpace(MapsUri))
                return "Keine Adresse vorhanden";
            try
            {
                Device.OpenUri(new Uri(MapsUri));
                return "";
            }
            catch (Exception e)
            {
                return "Karte kann nicht geöffnet werden: " + e.Message;
            }
        }
    }
}
