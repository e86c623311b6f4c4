/*
 * Fetches the system JobScheduler from a context; the as-cast yields null instead of throwing.
 */
using Android.App;
using Android.App.Job;
using Android.Content;
using System;

namespace PlattformSpecific.Android.Jobs
{
    public static class CJobSchedulerHelper
    {

        public static JobScheduler GetJobScheduler(Context context)
        {
            return context.GetSystemService(Context.JobSchedulerService) as JobScheduler;
        }

    }
}
