// Stand-in for Xamarin.Essentials Location and Geolocation: the device position is read from
// <data>/location.txt ("lat;lon", invariant culture); no file means no position (null).
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DistanceUnits { Kilometers }
    public enum GeolocationAccuracy { Medium }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        // Großkreisentfernung in km (Haversine, Erdradius 6371 km)
        public static double CalculateDistance(Location start, double latitudeEnd, double longitudeEnd, DistanceUnits units)
        {
            double Rad = Math.PI / 180;
            double dLat = (latitudeEnd - start.Latitude) * Rad;
            double dLon = (longitudeEnd - start.Longitude) * Rad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(start.Latitude * Rad) * Math.Cos(latitudeEnd * Rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public override string ToString()
            => String.Format(CultureInfo.InvariantCulture, "Latitude: {0}, Longitude: {1}", Latitude, Longitude);
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        static Location ReadLocation()
        {
            string Text = CDataFolder.ReadText("location.txt");
            if (String.IsNullOrEmpty(Text))
                return null;
            string[] Parts = Text.Split(';');
            double Lat, Lon;
            if (Parts.Length < 2
                || !double.TryParse(Parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out Lat)
                || !double.TryParse(Parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out Lon))
                return null;
            return new Location(Lat, Lon);
        }

        /// <summary>
        /// Accuracy, timeout and cancellation token are ignored, where Xamarin.Essentials uses them
        /// when querying the device; a file without two parseable numbers also gives null.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request = null, CancellationToken cancelToken = default(CancellationToken))
            => Task.FromResult(ReadLocation());
    }
}
