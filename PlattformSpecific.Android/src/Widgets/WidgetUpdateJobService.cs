/*
 * Redraws every widget of one provider from a JobScheduler job. RegisterJob queues a job for this
 * concrete service with zero latency and zero deadline, so it runs as soon as the scheduler
 * allows. OnStartJob then collects all widget ids of the subclass's provider on a background task.
 * It builds a RemoteViews for each id and pushes it to the widget host, then reports the job
 * finished. Subclasses supply the job id, the provider component and the per-widget view.
 */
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
    public abstract class WidgetUpdateJobService : JobService
    {
        protected abstract int GetJobID();
        public void RegisterJob(Context context)
        {
            //https://developer.android.com/reference/android/app/job/JobInfo
            var jobInfo = new JobInfo.Builder(GetJobID(), new ComponentName(context, this.Class))
                .SetMinimumLatency(0).SetOverrideDeadline(0).Build();

            var jobScheduler = CJobSchedulerHelper.GetJobScheduler(context);
            try
            {
                // Scheduling failures are swallowed, so a widget update simply does not happen.
                jobScheduler.Schedule(jobInfo);
            }
            catch (Exception e) { }
        }

        public override bool OnStartJob(JobParameters jobParams)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                var thisWidget = GetWidgetComponentName(this);
                var manager = AppWidgetManager.GetInstance(this);
                var allWidgetIds = manager.GetAppWidgetIds(thisWidget);
                updateWidgets(thisWidget, allWidgetIds);
                // false: the work is complete and the job need not be rescheduled.
                JobFinished(jobParams, false);
            });
            // true tells the scheduler the work continues on another thread until JobFinished is
            // called.
            return true;
        }

        protected abstract RemoteViews updateWidgetListView(Context context, int appWidgetId);
        protected abstract ComponentName GetWidgetComponentName(Context context);
        
        protected virtual void updateWidgets(ComponentName provider, params int[] ids)
        {
            var manager = AppWidgetManager.GetInstance(this);
            foreach (var widgetId in ids)
            {
                RemoteViews remoteView = updateWidgetListView(this, widgetId);

                manager.UpdateAppWidget(widgetId, remoteView);
            }
        }

        public override bool OnStopJob(JobParameters jobParams)
        {
            // true asks the scheduler to reschedule the job if the system stops it early.
            return true;
        }
    }
}
