// Stand-in for Xamarin.Essentials Permissions: every permission is granted unless its class name
// (e.g. "Camera") stands as a line in <data>/denied-permissions.txt.
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Xamarin.Essentials also has Unknown, Disabled and Restricted; here only these two occur.
    /// </summary>
    public enum PermissionStatus { Denied, Granted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class BasePlatformPermission : BasePermission
        {
            public override Task<PermissionStatus> CheckStatusAsync()
            {
                string Denied = CDataFolder.ReadText("denied-permissions.txt") ?? "";
                bool bDenied = Denied.Split('\n').Any(s => s.Trim() == GetType().Name);
                return Task.FromResult(bDenied ? PermissionStatus.Denied : PermissionStatus.Granted);
            }

            /// <summary>
            /// No prompt appears, unlike Xamarin.Essentials: requesting only repeats the file check
            /// and returns the same status as CheckStatusAsync.
            /// </summary>
            public override Task<PermissionStatus> RequestAsync() => CheckStatusAsync();
        }

        public class CalendarRead : BasePlatformPermission { }
        public class CalendarWrite : BasePlatformPermission { }
        public class Camera : BasePlatformPermission { }
        public class ContactsRead : BasePlatformPermission { }
        public class ContactsWrite : BasePlatformPermission { }
        public class LocationAlways : BasePlatformPermission { }
        public class LocationWhenInUse : BasePlatformPermission { }
        public class Media : BasePlatformPermission { }
        public class Microphone : BasePlatformPermission { }
        public class Phone : BasePlatformPermission { }
        public class Photos : BasePlatformPermission { }
        public class Reminders : BasePlatformPermission { }
        public class Sensors : BasePlatformPermission { }
        public class Sms : BasePlatformPermission { }
        public class Speech : BasePlatformPermission { }
        public class StorageRead : BasePlatformPermission { }
        public class StorageWrite : BasePlatformPermission { }
    }
}
