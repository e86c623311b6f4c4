/*
 * Requests or checks Xamarin.Essentials permissions one after another and turns the outcome into a
 * German message or a flag. RequestPermissions returns null when every permission is granted;
 * otherwise it returns a text naming the first refused one, labelled through GetPermissionAsText.
 * CheckStatusPermissions only reads the current state and does not ask the user.
 */
using System.Threading.Tasks;

using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace PlattformSpecific.PermissionHelper
{
    public class CPermissionHelper
    {
        static string GetPermissionAsText(BasePermission permission)
        {
            // Maps the permission's runtime type to a German label by testing types in this order.
            // Both location kinds share one label, and any other type gets the fallback text.
            if (permission is CalendarRead)
                return "lese Kalender";
            if (permission is CalendarWrite)
                return "schreibe Kalender";
            if (permission is Xamarin.Essentials.Permissions.Camera)
                return "Kamera";
            if (permission is ContactsRead)
                return "lese Kontakte";
            if (permission is ContactsWrite)
                return "schreibe Kontakte";
            if (permission is LocationAlways || permission is LocationWhenInUse)
                return "Standort";
            if (permission is Microphone)
                return "Mikrofon";
            if (permission is Phone)
                return "Anruf";
            if (permission is Photos)
                return "Fotos";
            if (permission is Reminders)
                return "Erinnerungen";
            if (permission is Sensors)
                return "Sensoren";
            if (permission is Xamarin.Essentials.Permissions.Sms)
                return "SMS";
            if (permission is StorageRead)
                return "lese Speicher";
            if (permission is StorageWrite)
                return "schreibe Speicher";
            if (permission is Speech)
                return "Spracherkennung";
            if (permission is Media)
                return "Medienbibliothek";
            return "Unbekannt???";
        }

        public static async Task<string> RequestPermissions(params BasePlatformPermission[] permissions)
        {
            try
            {
                // Permissions are requested in the given order, and the loop stops at the first
                // one not granted, so later ones are never requested; an empty array yields null.
                foreach (var Cur in permissions)
                {
                    // Nachfrage Erlaubnis des Nutzers
                    if (PermissionStatus.Granted != await Cur.RequestAsync())
                    {
                        return string.Format(
                            "Das Zugriffsrecht \"{0}\" wurde verweigert.",
                            GetPermissionAsText(Cur));
                    }
                }
                // alle benoetigten Zugriffsrechte moeglich
                return null;
            }
            catch (System.Exception e)
            {
                // Any exception from a request is turned into a message containing its text
                // instead of being rethrown.
                return string.Format(
                    "Ermittlung Zugriffsrecht fehlgeschlagen.\nEvtl. einen neuen Versuch starten.\nFehlermeldung: \"{0}\"", e.Message);
            }
        }

        public static async Task<bool> CheckStatusPermissions(params BasePlatformPermission[] permissions)
        {
            try
            {
                foreach (var Cur in permissions)
                {
                    // Returns false at the first permission that is not granted, or on any
                    // exception; an empty array gives true.
                    if (PermissionStatus.Granted != await Cur.CheckStatusAsync())
                        return false;
                }
                // alle benoetigten Zugriffsrechte moeglich
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

    }
}
