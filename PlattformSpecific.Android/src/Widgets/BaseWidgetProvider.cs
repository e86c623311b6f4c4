/*
 * Base for home-screen widget providers. On every update broadcast it makes sure the app's global
 * context and Xamarin are set up, because the process may have been started just for the widget.
 * It then schedules the subclass's job service, which redraws the widgets. UpdateAllWidgets sends
 * this provider its own update broadcast for all its widget ids, so a redraw can be triggered from
 * inside the app.
 */
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using ObbeNex;
using ObbeNex.XMLHelper;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;
using Resource = PlattformSpecific.Android.Resource;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class BaseWidgetProvider : AppWidgetProvider
    {
        protected abstract WidgetUpdateJobService GetWidgetUpdateJobService();

        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            // Must run before the job is scheduled, because code that runs later reads the global
            // context.
            CGlobalContextVerwaltung_Android.AddContext(context);
            CBasisInitialisierung_Xamarin.InitialisiereXamarin(context, null);
            
            WidgetUpdateJobService WidgetJobService = GetWidgetUpdateJobService();
            WidgetJobService.RegisterJob(context);
        }
        public void UpdateAllWidgets(Context context)
        {
            var mgr = AppWidgetManager.GetInstance(context);
            // Class is the concrete provider's Java class, so only widgets of that provider are
            // found and addressed.
            var cn = new ComponentName(context, Class);
            var ids = mgr.GetAppWidgetIds(cn);
            
            var intent = new Intent(context, Class);
            intent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
            intent.PutExtra(AppWidgetManager.ExtraAppwidgetIds, ids);

            context.SendBroadcast(intent);
        } 
    }
}
