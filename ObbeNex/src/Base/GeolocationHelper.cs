using System;
using System.Threading.Tasks;
using ObbeNex.Pages;
using PlattformSpecific.PermissionHelper;
using Xamarin.Essentials;

namespace ObbeNex.Base
{
    public static class GeolocationHelper
    {
        /// <summary>
        /// Aktuelle Position des Geräts nach Abfrage der Standort-Berechtigung. Ist sie nicht zu ermitteln,
        /// wird der Grund auf der Seite angezeigt und null geliefert.
        /// </summary>
        public static async Task<Location> GetLocationAsync(PageBaseWithProgress Parent)
        {
            string Meldung = await CPermissionHelper.RequestPermissions(new Permissions.LocationWhenInUse());
            Location Position = null;
            if (string.IsNullOrEmpty(Meldung))
            {
                try
                {
                    Position = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10)));
                    if (Position == null)
                        Meldung = "Die aktuelle Position ist nicht verfügbar.";
                }
                catch (Exception e)
                {
                    Meldung = "Die aktuelle Position konnte nicht ermittelt werden.\n" + e.Message;
                }
            }
            if (Position == null)
                await Parent.DisplayAlert("Standort", Meldung, "OK");
            return Position;
        }

        /// <summary>
        /// Entfernung in km von Start zum Punkt (Breite, Länge in Grad).
        /// </summary>
        public static double CalculateDistance(Location Start, double Breite, double Laenge)
        {
            return Location.CalculateDistance(Start, Breite, Laenge, DistanceUnits.Kilometers);
        }
    }
}
