// Stand-in for Mono.Android's Android.App core types used by PlattformSpecific.Android and the app head: Activity (lifecycle driven
// by the host through the Perform* calls, like the Android framework), Application, Service, Result,
// [Activity], PendingIntent and the system DownloadManager (downloads over HttpClient into the data folder).
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0, Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>The process's Application object; Application.Context is the application context.</summary>
    public class Application : Context
    {
        static Application s_Current;

        public Application() { s_Current = this; }

        public static Context Context => s_Current ?? new Application();
        public override Context ApplicationContext => this;
    }

    public abstract class Service : Context
    {
    }

    /// <summary>
    /// An activity. The host plays the framework: PerformCreate/Start/Resume/Pause/Stop/Destroy
    /// and PerformActivityResult call the protected On* methods, which must call their base.
    /// The thread calling them is the main thread.
    /// </summary>
    public class Activity : Context
    {
        internal enum T_State { Neu, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal T_State m_State = T_State.Neu;
        bool m_CalledBase;

        public bool IsFinishing { get; private set; }
        public bool IsResumed => m_State == T_State.Resumed;

        protected virtual void OnCreate(Bundle savedInstanceState) { m_CalledBase = true; AndroidHostRuntime.CurrentActivity = this; }
        protected virtual void OnStart() { m_CalledBase = true; }
        protected virtual void OnResume() { m_CalledBase = true; AndroidHostRuntime.CurrentActivity = this; }
        protected virtual void OnPause() { m_CalledBase = true; }
        protected virtual void OnStop() { m_CalledBase = true; }
        protected virtual void OnDestroy() { m_CalledBase = true; }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { m_CalledBase = true; }

        void Perform(string name, T_State newState, Action call, bool checkBase = true)
        {
            m_CalledBase = false;
            if (newState != T_State.Neu)
                m_State = newState;
            AndroidHostRuntime.EnterMainThread();
            call();
            if (checkBase && !m_CalledBase)
                throw new InvalidOperationException("SuperNotCalledException: " + GetType().Name + " did not call through to base." + name + "()");
        }

        public void PerformCreate(Bundle savedInstanceState) => Perform("OnCreate", T_State.Created, () => OnCreate(savedInstanceState));
        public void PerformStart()
        {
            if (m_State == T_State.Neu) PerformCreate(null);
            Perform("OnStart", T_State.Started, OnStart);
        }
        public void PerformResume()
        {
            if (m_State != T_State.Started && m_State != T_State.Paused) PerformStart();
            Perform("OnResume", T_State.Resumed, OnResume);
        }
        public void PerformPause() { if (m_State == T_State.Resumed) Perform("OnPause", T_State.Paused, OnPause); }
        public void PerformStop() { PerformPause(); if (m_State == T_State.Paused || m_State == T_State.Started) Perform("OnStop", T_State.Stopped, OnStop); }
        public void PerformDestroy() { PerformStop(); Perform("OnDestroy", T_State.Destroyed, OnDestroy); }
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data)
            => Perform("OnActivityResult", T_State.Neu, () => OnActivityResult(requestCode, resultCode, data), false);

        /// <summary>Another activity (e.g. the speech recogniser) is asked for; the host answers it.</summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidHostRuntime.AddActivityRequest(this, intent, requestCode);
        public virtual void Finish() { IsFinishing = true; }
        /// <summary>The back key (host: "back"); by default the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 67108864, UpdateCurrent = 134217728
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(int requestCode, Intent intent, PendingIntentFlags flags)
        {
            RequestCode = requestCode; Intent = new Intent(intent); Flags = flags;
        }

        public Intent Intent { get; }
        public int RequestCode { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(requestCode, intent, flags);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(requestCode, intent, flags);
    }

    public enum DownloadVisibility
    {
        Visible = 0
    }

    /// <summary>The system download service: each request is fetched in the background into its destination file.</summary>
    public class DownloadManager : Java.Lang.Object
    {
        long m_LastId;

        public class Request : Java.Lang.Object
        {
            public Request(global::Android.Net.Uri uri)
            {
                string scheme = uri.Scheme;
                if (scheme != "http" && scheme != "https")
                    throw new ArgumentException("Can only download HTTP/HTTPS URIs: " + uri);
                Uri = uri;
            }

            public global::Android.Net.Uri Uri { get; }
            public string DestinationPath { get; private set; }
            public DownloadVisibility NotificationVisibility { get; private set; }

            /// <summary>The app's external files folder of the phone is ExternalFiles/ in the data folder.</summary>
            public Request SetDestinationInExternalFilesDir(Context context, string dirType, string subPath)
            {
                DestinationPath = Path.Combine(AndroidHostRuntime.DataFolder, "ExternalFiles", dirType ?? "", subPath);
                return this;
            }

            public Request SetNotificationVisibility(DownloadVisibility visibility) { NotificationVisibility = visibility; return this; }
        }

        /// <summary>Starts the download into the request's destination file and returns its id.</summary>
        public long Enqueue(Request request)
        {
            string target = request.DestinationPath;

            long id = Interlocked.Increment(ref m_LastId);
            Task.Run(async () =>
            {
                using (var http = new HttpClient())
                {
                    var bytes = await http.GetByteArrayAsync(request.Uri.ToString());
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
                    File.WriteAllBytes(target, bytes);
                }
            });
            return id;
        }
    }
}
