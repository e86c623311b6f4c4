// Host side of the Android stand-in (what the phone's looper, window manager and system UI do), for the host
// program and tests: the main-thread loop with its clock, the renderer's part for pages (platform enabling, layout,
// Appearing/Disappearing), open dialogs, shown toasts, posted notifications, activity requests (speech input)
// and home-screen widgets; touches on shown views (Touch).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Service.Notification;
using Android.Speech;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The main thread's message queue and clock. Posted work runs only when the host pumps (RunPending etc.) on
    /// the main thread; delayed work runs when the clock reaches its time. The loop is the main thread's
    /// SynchronizationContext, so awaits in handlers come back through it; exceptions of queued work reach the host.
    /// </summary>
    sealed class MainLooper : SynchronizationContext
    {
        readonly object m_Lock = new object();
        readonly Queue<Action> m_Queue = new Queue<Action>();
        readonly List<(long Due, long Seq, Action Action)> m_Timers = new List<(long, long, Action)>();
        readonly AutoResetEvent m_Signal = new AutoResetEvent(false);
        long m_Seq, m_NowMs;
        Thread m_MainThread;

        public TimeSpan Now => TimeSpan.FromMilliseconds(Interlocked.Read(ref m_NowMs));
        public bool IsMainThread => Thread.CurrentThread == m_MainThread;

        public void SetMainThread(Thread thread)
        {
            m_MainThread = thread;
            SetSynchronizationContext(this);
        }

        public void Post(Action action)
        {
            lock (m_Lock) m_Queue.Enqueue(action);
            m_Signal.Set();
        }

        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (m_Lock)
            {
                long due = m_NowMs + Math.Max(0, (long)delay.TotalMilliseconds);
                var item = (due, ++m_Seq, action);
                int i = m_Timers.FindIndex(t => t.Due > due);
                m_Timers.Insert(i < 0 ? m_Timers.Count : i, item);
            }
            m_Signal.Set();
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null)
                throw error;
        }

        public override SynchronizationContext CreateCopy() => this;

        public void CheckMainThread()
        {
            if (!IsMainThread)
                throw new InvalidOperationException("Only the main thread (the thread that called Forms.Init) may pump the loop.");
        }

        /// <summary>Runs queued work and the timers due by now; returns how many ran.</summary>
        public int RunPending()
        {
            CheckMainThread();
            int count = 0;
            while (true)
            {
                Action action = null;
                lock (m_Lock)
                {
                    if (m_Queue.Count > 0)
                        action = m_Queue.Dequeue();
                    else if (m_Timers.Count > 0 && m_Timers[0].Due <= m_NowMs)
                    {
                        action = m_Timers[0].Action;
                        m_Timers.RemoveAt(0);
                    }
                }
                if (action == null)
                    return count;
                var old = Current;
                SetSynchronizationContext(this);
                try { action(); }
                finally { SetSynchronizationContext(old); }
                count++;
            }
        }

        public TimeSpan? NextDue { get { lock (m_Lock) return m_Timers.Count > 0 ? TimeSpan.FromMilliseconds(m_Timers[0].Due) : (TimeSpan?)null; } }
        public bool HasQueued { get { lock (m_Lock) return m_Queue.Count > 0; } }
        public void MoveClockTo(TimeSpan t) { lock (m_Lock) m_NowMs = Math.Max(m_NowMs, (long)t.TotalMilliseconds); }
        public bool WaitForWork(TimeSpan timeout) => m_Signal.WaitOne(timeout);
    }

    public enum HostDialogKind { Alert, ActionSheet, Prompt }

    /// <summary>An open DisplayAlert / DisplayActionSheet / DisplayPromptAsync, waiting for Answer.</summary>
    public sealed class HostDialog
    {
        internal object m_Args;

        public HostDialogKind Kind { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string Accept { get; internal set; }
        public string Cancel { get; internal set; }
        public string Destruction { get; internal set; }
        /// <summary>The choices in screen order (alert: accept, cancel; action sheet: destruction, buttons, cancel).</summary>
        public IReadOnlyList<string> Buttons { get; internal set; }
        public string Placeholder { get; internal set; }
        public string InitialValue { get; internal set; }

        /// <summary>
        /// Alert: a button text (accept gives true, cancel false). Action sheet: a button text, null for back.
        /// Prompt: the typed text (OK), null for cancel. Continuations run when the host pumps next.
        /// </summary>
        public void Answer(string choice)
        {
            switch (m_Args)
            {
                case AlertArguments a:
                    if (choice != Accept && choice != Cancel)
                        throw new ArgumentException("No button '" + choice + "': " + string.Join(", ", Buttons));
                    a.SetResult(choice != null && choice == Accept);
                    break;
                case ActionSheetArguments s:
                    if (choice != null && !Buttons.Contains(choice))
                        throw new ArgumentException("No button '" + choice + "': " + string.Join(", ", Buttons));
                    s.SetResult(choice);
                    break;
                case PromptArguments p:
                    p.SetResult(choice);
                    break;
            }
            lock (AndroidHostRuntime.OpenDialogs)
                AndroidHostRuntime.OpenDialogs.Remove(this);
        }

        public override string ToString() => Kind + " '" + Title + "'" + (Message != null ? ": " + Message : "") + " [" + string.Join(" | ", Buttons) + "]";
    }

    /// <summary>An activity started by the app (e.g. the speech recogniser) that the host answers.</summary>
    public sealed class ActivityRequest
    {
        public global::Android.App.Activity Activity { get; internal set; }
        public Intent Intent { get; internal set; }
        public int RequestCode { get; internal set; }
        public override string ToString() => Intent.Action + " (request " + RequestCode + ")";
    }

    public static class AndroidHostRuntime
    {
        static readonly object s_DialogSubscriber = new object();
        static List<Page> s_VisibleChain = new List<Page>();
        static Size s_LaidOutSize;

        internal static MainLooper Looper { get; } = new MainLooper();

        /// <summary>The app's package name (Context.PackageName).</summary>
        public static string PackageName { get; set; } = "velvirex.droid";
        /// <summary>The data folder: $VELVIREX_DATA, else ~/.velvirex (read on each use).</summary>
        public static string DataFolder
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("VELVIREX_DATA");
                return string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".velvirex") : env;
            }
        }

        public static global::Android.App.Activity CurrentActivity { get; internal set; }
        public static Application Application { get; internal set; }
        public static List<HostDialog> OpenDialogs { get; } = new List<HostDialog>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<ActivityRequest> ActivityRequests { get; } = new List<ActivityRequest>();
        public static List<Uri> OpenedUris { get; } = new List<Uri>();
        public static bool QuitRequested { get; internal set; }
        public static StatusBarNotification[] Notifications
            => ((NotificationManager)global::Android.App.Application.Context.GetSystemService(Context.NotificationService)).GetActiveNotifications();

        // ---------------- main thread ----------------
        public static TimeSpan Now => Looper.Now;
        public static bool IsMainThread => Looper.IsMainThread;

        /// <summary>The calling thread becomes the main thread (the host's loop thread; Forms.Init does the same).</summary>
        public static void EnterMainThread()
        {
            if (!IsMainThread)
                Looper.SetMainThread(System.Threading.Thread.CurrentThread);
            // Awaits in the app's handlers come back through the loop, also when a test runner had set its own context.
            System.Threading.SynchronizationContext.SetSynchronizationContext(Looper);
        }

        /// <summary>Runs all queued work and due timers (clock unchanged), then updates the shown page. Main thread only.</summary>
        public static int RunPending()
        {
            int total = 0;
            for (int round = 0; round < 1000; round++)
            {
                int n = Looper.RunPending();
                total += n;
                Refresh();
                if (!Looper.HasQueued && !(Looper.NextDue <= Now))
                    break;
            }
            return total;
        }

        /// <summary>Moves the clock forward, running every timer at its time.</summary>
        public static void AdvanceTime(TimeSpan by)
        {
            var end = Now + by;
            while (true)
            {
                RunPending();
                var next = Looper.NextDue;
                if (next == null || next > end)
                    break;
                Looper.MoveClockTo(next.Value);
            }
            Looper.MoveClockTo(end);
            RunPending();
        }

        /// <summary>
        /// Pumps in real time (the clock follows the wall clock; work posted by other threads runs as it arrives)
        /// until the condition holds or the timeout has passed; returns the condition.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan realTimeout)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                RunPending();
                if (condition())
                    return true;
                var left = realTimeout - watch.Elapsed;
                if (left <= TimeSpan.Zero)
                    return false;
                var wait = Looper.NextDue - Now ?? TimeSpan.FromMilliseconds(50);
                wait = TimeSpan.FromTicks(Math.Max(0, Math.Min(Math.Min(wait.Ticks, left.Ticks), TimeSpan.FromMilliseconds(50).Ticks)));
                var t0 = watch.Elapsed;
                Looper.WaitForWork(wait);
                Looper.MoveClockTo(Now + (watch.Elapsed - t0));
            }
        }

        // ---------------- pages (the renderer's part) ----------------
        public static Page CurrentPage => s_VisibleChain.LastOrDefault();

        /// <summary>
        /// Shows the app's top page as the renderer does: enables the platform on all its elements (renderers from
        /// [ExportRenderer]), lays it out at the screen size, raises Disappearing/Appearing when the shown pages change.
        /// </summary>
        public static void Refresh()
        {
            var app = Application;
            var chain = new List<Page>();
            if (app?.MainPage != null && (CurrentActivity == null || CurrentActivity.IsResumed))
            {
                var modals = app.MainPage.Navigation.ModalStack;
                Page p = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
                EnablePlatform(p);
                var size = Device.Info.ScaledScreenSize;
                if (s_VisibleChain.FirstOrDefault() != p || s_LaidOutSize != size)
                {
                    p.Layout(new Rectangle(0, 0, size.Width, size.Height));
                    s_LaidOutSize = size;
                }
                while (p != null)
                {
                    chain.Add(p);
                    p = p is FlyoutPage f ? f.Detail : (p as IPageContainer<Page>)?.CurrentPage;
                }
            }
            var old = s_VisibleChain;
            s_VisibleChain = chain;
            foreach (var page in old.AsEnumerable().Reverse().Where(x => !chain.Contains(x)))
                page.SendDisappearing();
            foreach (var page in chain.Where(x => !old.Contains(x)))
                page.SendAppearing();
        }

        static void EnablePlatform(Element element)
        {
            if (element is VisualElement ve)
            {
                if (!ve.IsPlatformEnabled)
                    ve.IsPlatformEnabled = true;
                Platform.AttachRenderer(ve);
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                EnablePlatform(child);
        }

        // ---------------- touch ----------------
        /// <summary>
        /// A finger on the screen: the event (action, pointer id, point in device-independent units relative to the
        /// view) goes to the view's native view and, while unhandled, up through its parents (point moved into their
        /// coordinates), as Android dispatches it; true if one handled it (e.g. an attached touch effect).
        /// </summary>
        public static bool Touch(View view, global::Android.Views.MotionEventActions action, Point point, int pointerId = 0)
        {
            double scale = Device.Info.ScalingFactor;
            var e = new global::Android.Views.MotionEvent(action, pointerId, (float)(point.X * scale), (float)(point.Y * scale));
            for (Element element = view; element != null; element = element.Parent)
                if (element is VisualElement ve)
                {
                    if (Platform.GetRenderer(ve) is global::Android.Views.View native && native.DispatchTouchEvent(e))
                        return true;
                    e = e.Offset((float)(ve.X * scale), (float)(ve.Y * scale));
                }
            return false;
        }

        // ---------------- dialogs ----------------
        internal static void SubscribeDialogs()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(s_DialogSubscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(s_DialogSubscriber, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(s_DialogSubscriber, Page.PromptSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(s_DialogSubscriber, Page.AlertSignalName, (page, a) => AddDialog(new HostDialog
            {
                m_Args = a, Kind = HostDialogKind.Alert, Title = a.Title, Message = a.Message, Accept = a.Accept, Cancel = a.Cancel,
                Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList()
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_DialogSubscriber, Page.ActionSheetSignalName, (page, a) => AddDialog(new HostDialog
            {
                m_Args = a, Kind = HostDialogKind.ActionSheet, Title = a.Title, Cancel = a.Cancel, Destruction = a.Destruction,
                Buttons = new[] { a.Destruction }.Concat(a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Cancel }).Where(b => b != null).ToList()
            }));
            MessagingCenter.Subscribe<Page, PromptArguments>(s_DialogSubscriber, Page.PromptSignalName, (page, a) => AddDialog(new HostDialog
            {
                m_Args = a, Kind = HostDialogKind.Prompt, Title = a.Title, Message = a.Message, Accept = a.Accept, Cancel = a.Cancel,
                Placeholder = a.Placeholder, InitialValue = a.InitialValue, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList()
            }));
        }

        static void AddDialog(HostDialog dialog) { lock (OpenDialogs) OpenDialogs.Add(dialog); }

        // ---------------- toasts ----------------
        internal static void AddToast(string text) { lock (Toasts) Toasts.Add(text); }

        /// <summary>Returns the toasts shown since the last call and clears the list.</summary>
        public static List<string> TakeToasts()
        {
            lock (Toasts)
            {
                var shown = new List<string>(Toasts);
                Toasts.Clear();
                return shown;
            }
        }

        // ---------------- other activities ----------------
        internal static void AddActivityRequest(global::Android.App.Activity activity, Intent intent, int requestCode)
        {
            lock (ActivityRequests)
                ActivityRequests.Add(new ActivityRequest { Activity = activity, Intent = intent, RequestCode = requestCode });
        }

        /// <summary>Closes the requested activity with a result: the requesting activity gets OnActivityResult.</summary>
        public static void AnswerActivityRequest(ActivityRequest request, Result resultCode, Intent data)
        {
            lock (ActivityRequests)
                ActivityRequests.Remove(request);
            if (request.Activity != null && request.RequestCode >= 0)
                request.Activity.PerformActivityResult(request.RequestCode, resultCode, data);
        }

        /// <summary>
        /// Answers the latest speech-recogniser request with the text "spoken" (ExtraResults = [text]); null cancels.
        /// False if no speech input was asked for.
        /// </summary>
        public static bool AnswerSpeech(string text)
        {
            ActivityRequest request;
            lock (ActivityRequests)
                request = ActivityRequests.LastOrDefault(r => r.Intent.Action == RecognizerIntent.ActionRecognizeSpeech);
            if (request == null)
                return false;
            if (text == null)
                AnswerActivityRequest(request, Result.Canceled, null);
            else
                AnswerActivityRequest(request, Result.Ok, new Intent().PutStringArrayListExtra(RecognizerIntent.ExtraResults, new List<string> { text }));
            return true;
        }
    }
}
