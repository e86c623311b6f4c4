/*
 * Stores the program name and version in the Xamarin.Forms application property dictionary and
 * reads them back, so code anywhere can query them through the current application instance.
 */
using System;

namespace ObbeNex.App
{
    public static class CProgrammInformation
    {
        public const string Properties_PrgName = "PrgName";
        public const string Properties_Version = "PrgVersion";

        public static void Set(string Name, string Version)
        {
            Set(Xamarin.Forms.Application.Current, Name, Version);
        }

        public static void Set(Xamarin.Forms.Application app, string Name, string Version)
        {
            // Without an application instance nothing is stored, and the getters then fall back to
            // an empty string.
            if (app == null)
            {
                return;
            }
            app.Properties[Properties_PrgName] = Name;
            app.Properties[Properties_Version] = Version;
        }

        public static string GetPrgName()
        {
            return Get(Xamarin.Forms.Application.Current, Properties_PrgName);
        }

        public static string GetPrgVersion()
        {
            return Get(Xamarin.Forms.Application.Current, Properties_Version);
        }

        public static string Get(Xamarin.Forms.Application app, string PropName)
        {
            string ret = null;
            if (app != null)
            {
                // The stored value is cast to string, and Set stores whatever string it was given,
                // including null.
                ret = (string)app.Properties[PropName];
            }
            // Null and empty both become an empty string, so callers never get null; for example,
            // after Set(app, null, "1") GetPrgName returns "".
            if ((ret?.Length ?? 0) > 0)
            {
                return ret;
            }
            return "";
        }

    }
}
