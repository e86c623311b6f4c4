/*
 * Android start activity. OnCreate runs the base setup and then the Xamarin setup, registers the
 * Android services for notifications, downloads, maps, PDF, gallery and sound recording, and only
 * then loads App, so those services are in place before App is built.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using ObbeNex.SoundRecording;
using PlattformSpecific;
using PlattformSpecific.Android.Base;
using PlattformSpecific.Android.Download;
using PlattformSpecific.Android.GalleryAccess;
using PlattformSpecific.Android.Map;
using PlattformSpecific.Android.NotificationImpl;
using PlattformSpecific.Android.PDF;
using PlattformSpecific.Android.SoundRecording;

namespace VelviRex.Droid
{
    /// <summary>
    /// With these ConfigurationChanges, a rotation or screen size change does not recreate the
    /// activity, so OnCreate does not run again.
    /// </summary>
    [Activity(Label = App.PrgName, MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : AndroidMainActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CBasisInitialisierung_Xamarin.InitialisiereXamarin(this, savedInstanceState);
            CPlattformSpecific.Current.Initialize(new Notification_Android(), new DownloadManager_Android(), new CMapLocationHelper_Android(), new CPDF_Android(), new CGalleryAccess_Android());
            CSoundRecording.Init(new CSoundRecording_Android());
            LoadApplication(new App());
        }
    }
}
