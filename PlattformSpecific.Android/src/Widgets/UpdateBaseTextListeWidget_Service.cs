/*
 * Supplies the factory for the rows of a list widget. It reads the widget id from the adapter
 * intent and asks the subclass for a provider bound to it.
 */
using Android.Content;
using Android.Widget;
using PlattformSpecific.Android.Widgets;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class UpdateBaseTextListeWidget_Service : UpdateWidget_Service
    {
        protected abstract WidgetListViewProvider CreateWidgetListViewProvider(Context context, int appWidgetId);

        public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
        {
            //Originalcode: http://www.dev2qa.com/android-app-widget-listview-example/
            int appWidgetId = intent.GetIntExtra(global::Android.Appwidget.AppWidgetManager.ExtraAppwidgetId, 0);
            // A missing widget id extra arrives as 0. The application context is passed because
            // the factory can outlive this request.
            return CreateWidgetListViewProvider(this.ApplicationContext, appWidgetId);
        }
    }
}
