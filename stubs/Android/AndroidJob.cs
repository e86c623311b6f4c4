// Stand-in for Mono.Android's Android.App.Job (JobScheduler, JobInfo, JobService, JobParameters): a scheduled
// job starts its service on the main thread once its minimum latency has passed on the host's clock.
using System;
using System.Collections.Generic;
using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace Android.App.Job
{
    public class JobParameters : Java.Lang.Object
    {
        internal JobParameters(int jobId) { JobId = jobId; }
        public int JobId { get; }
    }

    public class JobInfo : Java.Lang.Object
    {
        JobInfo(int id, ComponentName service, long minLatency, long deadline)
        {
            Id = id; Service = service; MinLatencyMillis = minLatency; MaxExecutionDelayMillis = deadline;
        }

        public int Id { get; }
        public ComponentName Service { get; }
        public long MinLatencyMillis { get; }
        public long MaxExecutionDelayMillis { get; }

        public class Builder : Java.Lang.Object
        {
            readonly int m_Id;
            readonly ComponentName m_Service;
            long m_MinLatency, m_Deadline = -1;

            public Builder(int jobId, ComponentName jobService) { m_Id = jobId; m_Service = jobService; }
            public Builder SetMinimumLatency(long minLatencyMillis) { m_MinLatency = minLatencyMillis; return this; }
            public Builder SetOverrideDeadline(long maxExecutionDelayMillis) { m_Deadline = maxExecutionDelayMillis; return this; }
            public JobInfo Build() => new JobInfo(m_Id, m_Service, m_MinLatency, m_Deadline);
        }
    }

    public abstract class JobService : Service
    {
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);

        /// <summary>The job is done; a wanted reschedule runs it again.</summary>
        public void JobFinished(JobParameters @params, bool wantsReschedule)
        {
            var scheduler = (JobScheduler)GetSystemService(JobSchedulerService);
            scheduler.Finished(@params.JobId, wantsReschedule);
        }
    }

    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;

        readonly Dictionary<int, JobInfo> m_Pending = new Dictionary<int, JobInfo>();
        readonly Dictionary<int, JobInfo> m_Running = new Dictionary<int, JobInfo>();

        internal JobScheduler() { }

        /// <summary>Queues the job (a job with the same id is replaced); its service starts after the minimum latency.</summary>
        public int Schedule(JobInfo job)
        {
            var type = job.Service.Type;
            if (!typeof(JobService).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("Scheduled service " + job.Service + " is not a concrete JobService");
            // Unlike Android, a running job with this id is not stopped here, and OnStopJob is
            // never called.
            lock (m_Pending)
                m_Pending[job.Id] = job;
            // The job starts exactly when its minimum latency has passed on the host clock, and
            // the deadline is ignored; Android may start it any time up to that deadline.
            AndroidHostRuntime.Looper.PostDelayed(() => Run(job), TimeSpan.FromMilliseconds(job.MinLatencyMillis));
            return ResultSuccess;
        }

        void Run(JobInfo job)
        {
            lock (m_Pending)
            {
                if (!m_Pending.TryGetValue(job.Id, out var pending) || pending != job)
                    return;
                m_Pending.Remove(job.Id);
                m_Running[job.Id] = job;
            }
            var service = (JobService)Activator.CreateInstance(job.Service.Type);
            if (!service.OnStartJob(new JobParameters(job.Id)))
                Finished(job.Id, false);
        }

        internal void Finished(int jobId, bool reschedule)
        {
            JobInfo job;
            lock (m_Pending)
            {
                if (!m_Running.TryGetValue(jobId, out job))
                    return;
                m_Running.Remove(jobId);
            }
            if (reschedule)
                Schedule(job);
        }
    }
}
