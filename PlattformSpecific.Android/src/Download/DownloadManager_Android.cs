using System;
using Android.Content;
using Android.Net;
using PlattformSpecific.Download;

namespace PlattformSpecific.Android.Download
{
    public class DownloadManager_Android : IDownloadManager
    {
        public DownloadManager_Android()
        {

        }

        /// <summary>
        /// //diese Funktion senst den DownloadRequest ab 
        /// </summary>
        /// <param name="uri"></param>
        public void Download(string uri, string RelAppDataSubDir, string filename)
        {
            var request = new global::Android.App.DownloadManager.Request(global::Android.Net.Uri.Parse(uri));

            //Notification während der Downloads
            //Wann soll die Notification angezeigt werden?
            //Wenn mit DownloadVisibility.VisibleNotifyCompleted gearbeitet werden soll, muss erst die Berechtigung im Manifest erteilt werden
            request.SetNotificationVisibility(global::Android.App.DownloadVisibility.Visible);

            //---------sende den DownloadRequest zum DownloadManager------------
            //Der Download Manager ist wie der Network-Service einer dieser kleinen, immer präsenten Android "Dienste" (Services).
            //Statt ihn also direkt zu verwenden, muss man die Referenz von getSystemService(…) anfordern und hat dann die Möglichkeit den Download zu beginnen.

            global::Android.App.DownloadManager downloadManager = null;
            // Without a context or a DownloadManager service, the request is dropped silently and
            // nothing is queued.
            Context ctx = CGlobalContextVerwaltung_Android.GetLastContext();
            if (ctx != null)
            {
                //Speicherort
                request.SetDestinationInExternalFilesDir(ctx, RelAppDataSubDir, filename);
                downloadManager = (global::Android.App.DownloadManager)ctx.GetSystemService(Context.DownloadService);
            }

            if (downloadManager != null)
            {
                // schedule the download
                downloadManager.Enqueue(request);
            }
        }

        public bool IsCurrentNetworkMetered()
        {
            ConnectivityManager connMgr = null;
            Context ctx = CGlobalContextVerwaltung_Android.GetLastContext();
            if (ctx != null)
            {
                connMgr = ctx.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
            }

            if (connMgr == null)
            {
                // An unknown state counts as metered, so callers that hold back downloads on
                // metered networks also hold back when no service is found.
                return true;
            }
            else
            {
                return connMgr.IsActiveNetworkMetered;
            }
        }



    }
}
