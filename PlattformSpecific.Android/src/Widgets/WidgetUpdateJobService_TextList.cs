/*
 * Builds the frame of a list widget and links it to its row factory and its tap target. For each
 * widget id it fills a layout with a title, an empty-state view and a remote adapter pointing at
 * the subclass's RemoteViewsService. It also attaches one launcher pending intent, used both for
 * the text view and as the template that row fill-in intents are merged into. After the layouts
 * are pushed, it marks the list data as changed so the row factory reloads. Subclasses supply the
 * service type, the tap activity and the title.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Widget;
using PlattformSpecific.Android.Jobs;
using System;
using Android.App.Job;
using PlattformSpecific.Android.Widgets;
using Resource = PlattformSpecific.Android.Resource;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class WidgetUpdateJobService_TextList : WidgetUpdateJobService
    {
        protected abstract Type GetUpdateServiceType();
        protected abstract Type GetOnClickActivity();
        protected virtual int GetLayoutResourceID()
        {
            return Resource.Layout.listen_widget;
        }
        
        #region Text

        /// <summary>
        /// Returns null when the subclass has no activity to open on a tap.
        /// </summary>
        protected PendingIntent GetPendingSelfIntent(Context context, int appWidgetId)
        {
            var OnClickActivity = GetOnClickActivity();
            if (OnClickActivity == null)
                return null;

            //https://graphicdesign.stackexchange.com/questions/84617/how-can-i-wrap-copy-to-multiple-lines-in-android-widget-list-view
            //weitere Beispiele auf https://android.developreference.com/article/10365083/Problems+with+AppWidgetProvider+launch+activity+onclick
            var intent = new Intent(context, OnClickActivity);
            // The widget id is put in the data URI because PendingIntents with the same request
            // code are only told apart by intent fields such as data, not extras. Without it,
            // every widget would share one pending intent.
            intent.SetData(ContentUris.WithAppendedId(global::Android.Net.Uri.Empty, appWidgetId));

            intent.SetAction("android.intent.action.MAIN");
            intent.AddCategory("android.intent.category.LAUNCHER");
            // Row fill-in intents add their extras on top of this one, so the launched activity
            // receives the row's reference data.
            return PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.UpdateCurrent);   //UpdateCurrent: Flag indicating that if the described PendingIntent already exists, then keep it but replace its extra data with what is in this new Intent.
        }
        
        protected override RemoteViews updateWidgetListView(Context context, int appWidgetId)
        {
            //https://developer.android.com/reference/android/widget/RemoteViewsService
            var remoteView = new RemoteViews(context.PackageName, GetLayoutResourceID());

            var packageName = context.PackageName;
            
            var intent = new Intent(context, GetUpdateServiceType());
            intent.SetPackage(packageName);
            intent.PutExtra(AppWidgetManager.ExtraAppwidgetId, appWidgetId);
            // The intent's own URI form, which includes the widget id extra, is used as its data.
            // This keeps the adapter intents of different widgets from comparing equal and sharing
            // one factory.
            intent.SetData(global::Android.Net.Uri.Parse(intent.ToUri(IntentUriType.AndroidAppScheme)));

            remoteView.SetTextViewText(Resource.Id.listViewTitle, GetTitle());
            remoteView.SetEmptyView(Resource.Id.listView, Resource.Id.textViewEmpty);
            // The remote adapter tells the host to create row factories through the given service,
            // which passes the widget id on.
            remoteView.SetRemoteAdapter(Resource.Id.listView, intent);

            //On-click listeners for widget items aren't responding
            //https://stackoverflow.com/questions/7714906/android-programmatically-setting-remote-views-pendingintentflags-getactivity
            var pendingIntent = GetPendingSelfIntent(context, appWidgetId);
            remoteView.SetOnClickPendingIntent(Resource.Id.text1, pendingIntent);
            // Android does not allow separate click intents on collection rows, so rows need this
            // template plus their fill-in intents.
            remoteView.SetPendingIntentTemplate(Resource.Id.listView, pendingIntent);
            
            return remoteView;
        }
        
        protected override void updateWidgets(ComponentName provider, params int[] ids)
        {
            base.updateWidgets(provider, ids);

            var mgr = AppWidgetManager.GetInstance(this);
            // Without this call the host keeps its cached rows, and OnDataSetChanged is not called
            // on the factory.
            mgr.NotifyAppWidgetViewDataChanged(ids, Resource.Id.listView);
        }

        protected abstract string GetTitle();
        #endregion
    }
}
