// Stand-in for the phone: starts the app's MainActivity as Android does (OnCreate, OnStart, OnResume), pumps the
// main thread and plays screen and touch in text. The console program (Program.cs) and the tests drive the app
// through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public class Phone
    {
        /// <summary>Something the user can tap, with the text shown for it.</summary>
        class CTappable
        {
            public string Text;
            public View View;
            public Action Tap;
            public TapGestureRecognizer Recognizer;
        }

        readonly List<CTappable> m_Tappables = new List<CTappable>();
        readonly List<InputView> m_Entries = new List<InputView>();
        readonly List<Action> m_Rows = new List<Action>();
        readonly List<Cell> m_RowCells = new List<Cell>();
        readonly List<SKCanvasView> m_Canvases = new List<SKCanvasView>();
        TapGestureRecognizer m_LastTap;
        int m_TapCount;
        int m_ShownUris = AndroidHostRuntime.OpenedUris.Count;

        public Activity Activity { get; private set; }

        public string DataFolder => AndroidHostRuntime.DataFolder;

        public Page Page => AndroidHostRuntime.CurrentPage;

        public HostDialog Dialog
        {
            get { lock (AndroidHostRuntime.OpenDialogs) return AndroidHostRuntime.OpenDialogs.LastOrDefault(); }
        }

        /// <summary>Toasts shown since the last printed screen, as the phone showed them.</summary>
        public List<string> Toasts { get; } = new List<string>();

        public Phone(string dataFolder = null)
        {
            if (!string.IsNullOrEmpty(dataFolder))
                Environment.SetEnvironmentVariable("VELVIREX_DATA", dataFolder);
            Directory.CreateDirectory(DataFolder);
        }

        /// <summary>Starts the app as the launcher does: a new MainActivity, then OnCreate, OnStart, OnResume.</summary>
        public void Start()
        {
            AndroidHostRuntime.EnterMainThread();
            lock (AndroidHostRuntime.OpenDialogs)
                AndroidHostRuntime.OpenDialogs.Clear();
            Activity = new VelviRex.Droid.MainActivity();
            Activity.PerformCreate(null);
            Activity.PerformStart();
            Activity.PerformResume();
            Settle();
        }

        /// <summary>Ends the app as Android does when it is closed: OnPause, OnStop, OnDestroy.</summary>
        public void Stop()
        {
            if (Activity == null)
                return;
            Activity.PerformDestroy();
            Activity = null;
            Settle();
        }

        /// <summary>
        /// Lets the app do what it has to after an action: queued work, animations and timers (virtual clock),
        /// and work that other threads hand back in real time.
        /// </summary>
        public void Settle(double realSeconds = 0.2)
        {
            AndroidHostRuntime.AdvanceTime(TimeSpan.FromSeconds(1));
            AndroidHostRuntime.RunUntil(() => false, TimeSpan.FromSeconds(realSeconds));
            AndroidHostRuntime.AdvanceTime(TimeSpan.FromSeconds(1));
        }

        /// <summary>Pumps in real time until the condition holds or the timeout has passed.</summary>
        public bool WaitFor(Func<bool> condition, double seconds = 30)
        {
            return AndroidHostRuntime.RunUntil(condition, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// The visible page (or the open dialog) as text; numbers the entries, list rows and canvases. Toasts and links that
        /// the app opened show until a printed screen (printed false: only looking, as a tap does before it lands).
        /// </summary>
        public string Screen(bool printed = true)
        {
            // A test runner may have put its own context around the test: what the user does runs on the main loop.
            AndroidHostRuntime.EnterMainThread();
            m_Tappables.Clear();
            m_Entries.Clear();
            m_Rows.Clear();
            m_RowCells.Clear();
            m_Canvases.Clear();
            var sb = new StringBuilder();
            var page = Page;
            if (page != null)
            {
                sb.AppendLine("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
                Walk(page, null, sb);
            }
            var dialog = Dialog;
            if (dialog != null)
                sb.AppendLine("-- " + dialog.Kind + ": " + dialog.Title + (dialog.Message != null ? " / " + dialog.Message : "")
                    + " -- " + string.Join(" | ", dialog.Buttons.Select(b => "[" + b + "]")));
            Toasts.AddRange(AndroidHostRuntime.TakeToasts());
            foreach (var toast in Toasts)
                sb.AppendLine("(toast) " + toast.Replace("\n", " / "));
            if (printed)
                Toasts.Clear();
            // the status bar: posted notifications stay until cancelled
            foreach (var n in AndroidHostRuntime.Notifications)
                sb.AppendLine("(notification) " + n.Notification.Extras.GetString(Notification.ExtraTitle) + " / " + n.Notification.Extras.GetString(Notification.ExtraText));
            // what the phone opened for the app (dialler, browser, map), once each
            lock (AndroidHostRuntime.OpenedUris)
            {
                foreach (var uri in AndroidHostRuntime.OpenedUris.Skip(m_ShownUris))
                    sb.AppendLine("(opened) " + uri.OriginalString);
                if (printed)
                    m_ShownUris = AndroidHostRuntime.OpenedUris.Count;
            }
            return sb.ToString();
        }

        void Walk(Element element, TapGestureRecognizer tap, StringBuilder sb)
        {
            if (element is VisualElement ve && !ve.IsVisible)
                return;
            if (element is View v)
            {
                var own = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (own != null)
                    tap = own;
                switch (v)
                {
                    case Label label:
                        var text = label.Text ?? label.FormattedText?.ToString();
                        if (string.IsNullOrWhiteSpace(text))
                        {
                            // a tappable label without text (e.g. an empty name) is tapped as "(empty)"
                            if (Unnamed(tap, v))
                                AddGesture(sb, "(empty)", tap, v);
                            break;
                        }
                        if (tap != null)
                            AddGesture(sb, text, tap, v);
                        else
                            sb.AppendLine(text);
                        break;
                    case Button button:
                        AddTappable(sb, button.Text, v, () => ((IButtonController)button).SendClicked());
                        break;
                    case InputView input:
                        m_Entries.Add(input);
                        sb.AppendLine("#" + m_Entries.Count + " <" + (string.IsNullOrEmpty(input.Text) ? "" : input.Text) + ">"
                            + (input is Entry e && !string.IsNullOrEmpty(e.Placeholder) ? " (" + e.Placeholder + ")" : ""));
                        break;
                    case CheckBox check:
                        AddTappable(sb, check.IsChecked ? "x" : " ", v, () => check.IsChecked = !check.IsChecked);
                        break;
                    case Switch sw:
                        AddTappable(sb, sw.IsToggled ? "on" : "off", v, () => sw.IsToggled = !sw.IsToggled);
                        break;
                    case Slider slider:
                        sb.AppendLine("<slider " + slider.Value + ">");
                        break;
                    case Image image:
                        var command = image.GetType().GetProperty("Command")?.GetValue(image) as System.Windows.Input.ICommand;
                        if (tap != null)
                            AddGesture(sb, "img:" + ImageName(image), tap, v);
                        else if (command != null)
                            AddTappable(sb, "img:" + ImageName(image), v, () => command.Execute(null));
                        break;
                    case SKCanvasView canvas:
                        m_Canvases.Add(canvas);
                        sb.AppendLine("<canvas " + m_Canvases.Count + " " + Math.Round(canvas.Width) + "x" + Math.Round(canvas.Height) + ">");
                        // A drawing with a tap recognizer (its own, an image button, or a tappable frame's) is tapped as "canvas n".
                        if (Unnamed(tap, v))
                            AddGesture(sb, "canvas " + m_Canvases.Count, tap, v);
                        break;
                    case WebView web:
                        // the text of the HTML page it shows
                        if (web.Source is HtmlWebViewSource html)
                            foreach (var line in WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html.Html ?? "", "(?s)<head.*?</head>", ""), "<[^>]*>", " ")).Split('\n'))
                                if (!string.IsNullOrWhiteSpace(line))
                                    sb.AppendLine(line.Trim());
                        break;
                    case ListView list:
                        WalkList(list, sb);
                        return;
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                if (!(child is Page))
                    Walk(child, tap, sb);
        }

        void WalkList(ListView list, StringBuilder sb)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                int index = i;
                var parts = new List<string>();
                if (cell is TextCell tc)
                    parts.Add(tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail));
                else if (cell is ViewCell vc && vc.View != null)
                    parts.AddRange(Texts(vc.View));
                m_Rows.Add(() => list.NotifyRowTapped(index, cells[index]));
                m_RowCells.Add(cell);
                sb.AppendLine("row " + m_Rows.Count + ": " + string.Join(" | ", parts.Where(p => !string.IsNullOrWhiteSpace(p))));
                // its long-press menu
                if (cell.ContextActions.Count > 0)
                    sb.AppendLine("  (hold) " + string.Join(" | ", cell.ContextActions.Select(m => m.Text)));
                // What can be used inside the row (text and image buttons, entries, drawings) shows indented under it.
                var inner = new StringBuilder();
                if (cell is ViewCell vcInner && vcInner.View != null)
                    Walk(vcInner.View, null, inner);
                foreach (var line in inner.ToString().Split('\n').Where(l => l.StartsWith("[") || l.StartsWith("#") || l.StartsWith("<")))
                    sb.AppendLine("  " + line.TrimEnd());
            }
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement ve && !ve.IsVisible)
                yield break;
            if (element is Label l)
                yield return l.Text ?? l.FormattedText?.ToString();
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var text in Texts(child))
                    yield return text;
        }

        void AddGesture(StringBuilder sb, string text, TapGestureRecognizer tap, View view)
        {
            m_Tappables.Add(new CTappable { Text = text, View = Owner(tap, view) as View ?? view, Recognizer = tap });
            sb.AppendLine("[" + text + "]");
        }

        /// <summary>The recognizer sits on the view itself or on the nearest ancestor that has one.</summary>
        static Element Owner(TapGestureRecognizer tap, View view)
        {
            Element owner = view;
            while (owner is View ov && !ov.GestureRecognizers.Contains(tap))
                owner = owner.Parent;
            return owner;
        }

        /// <summary>A drawing or an empty label is offered for a tap when no text shows on what carries the recognizer.</summary>
        static bool Unnamed(TapGestureRecognizer tap, View view) => tap != null && Texts(Owner(tap, view)).All(string.IsNullOrWhiteSpace);

        static string ImageName(Image image)
        {
            if (!string.IsNullOrEmpty(image.AutomationId))
                return image.AutomationId;
            if (image.Source is FileImageSource file)
                return file.File;
            // Resource icons keep their name only inside the control that set them.
            for (var t = image.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                    if (f.FieldType == typeof(string) && f.GetValue(image) is string s && s.EndsWith(".png"))
                        return s;
            return "icon";
        }

        void AddTappable(StringBuilder sb, string text, View view, Action tap)
        {
            m_Tappables.Add(new CTappable { Text = text, View = view, Tap = tap });
            sb.AppendLine("[" + text + "]");
        }

        /// <summary>Taps what shows the text (exactly, else the first that contains it); false if nothing does.</summary>
        public bool Tap(string text)
        {
            CTappable hit = null;
            Look(() => (hit = m_Tappables.FirstOrDefault(t => t.Text == text)
                ?? m_Tappables.FirstOrDefault(t => t.Text.Contains(text, StringComparison.OrdinalIgnoreCase))) != null);
            return hit != null && Press(hit);
        }

        /// <summary>
        /// Looks at the screen until what is sought shows (a page may still be loading), at most 5 s; finds nothing under an
        /// open dialog, which is modal.
        /// </summary>
        bool Look(Func<bool> found)
        {
            if (Dialog != null)
                return false;
            return WaitFor(() => { Screen(false); return found(); }, 5);
        }

        /// <summary>Taps the n-th (1-based, screen order) of the things that show exactly this text.</summary>
        public bool Tap(string text, int n)
        {
            CTappable hit = null;
            Look(() => (hit = m_Tappables.Where(t => t.Text == text).Skip(n - 1).FirstOrDefault()) != null);
            return hit != null && Press(hit);
        }

        bool Press(CTappable hit)
        {
            if (hit.Recognizer == null)
            {
                m_LastTap = null;
                hit.Tap();
            }
            else
            {
                // A double-tap recognizer fires on the second tap in a row on it, as the touch screen does.
                m_TapCount = hit.Recognizer == m_LastTap ? m_TapCount + 1 : 1;
                m_LastTap = hit.Recognizer;
                if (m_TapCount >= hit.Recognizer.NumberOfTapsRequired)
                {
                    m_LastTap = null;
                    hit.Recognizer.SendTapped(hit.View);
                }
            }
            Settle();
            return true;
        }

        /// <summary>Types into the n-th entry (1-based, in screen order) and completes it.</summary>
        public bool Type(int number, string text)
        {
            if (number < 1 || !Look(() => number <= m_Entries.Count))
                return false;
            var input = m_Entries[number - 1];
            input.Focus();
            input.Text = text;
            if (input is Entry entry)
                ((IEntryController)entry).SendCompleted();
            input.Unfocus();
            Settle();
            return true;
        }

        /// <summary>Taps the n-th list row (1-based, in screen order).</summary>
        public bool Row(int number)
        {
            if (number < 1 || !Look(() => number <= m_Rows.Count))
                return false;
            m_Rows[number - 1]();
            Settle();
            return true;
        }

        /// <summary>Long-presses the n-th list row (1-based) and picks its context action showing the text.</summary>
        public bool RowAction(int number, string text)
        {
            if (number < 1 || !Look(() => number <= m_RowCells.Count))
                return false;
            var item = m_RowCells[number - 1].ContextActions.FirstOrDefault(m => m.Text == text);
            if (item == null)
                return false;
            ((IMenuItemController)item).Activate();
            Settle();
            return true;
        }

        /// <summary>A finger taps the n-th canvas (1-based) at a point in device-independent units of the canvas.</summary>
        public bool Touch(int canvas, double x, double y)
        {
            if (canvas < 1 || !Look(() => canvas <= m_Canvases.Count))
                return false;
            var view = m_Canvases[canvas - 1];
            view.SnapshotPng();   // the screen shows the drawing before the finger lands on it
            bool handled = AndroidHostRuntime.Touch(view, global::Android.Views.MotionEventActions.Down, new Point(x, y));
            AndroidHostRuntime.Touch(view, global::Android.Views.MotionEventActions.Up, new Point(x, y));
            Settle();
            return handled;
        }

        /// <summary>Answers the open dialog with a button's text (a prompt with the typed text).</summary>
        public bool Answer(string choice)
        {
            AndroidHostRuntime.EnterMainThread();
            var dialog = Dialog;
            if (dialog == null)
                return false;
            dialog.Answer(choice);
            Settle();
            return true;
        }

        /// <summary>The hardware back button.</summary>
        public void Back()
        {
            AndroidHostRuntime.EnterMainThread();
            Activity?.OnBackPressed();
            Settle();
        }

        /// <summary>Writes each canvas of the page as PNG into the data folder; returns the file names.</summary>
        public List<string> Snap()
        {
            Screen();
            var files = new List<string>();
            for (int i = 0; i < m_Canvases.Count; i++)
            {
                var file = Path.Combine(DataFolder, "snap-" + (i + 1) + ".png");
                File.WriteAllBytes(file, m_Canvases[i].SnapshotPng());
                files.Add(file);
            }
            return files;
        }
    }
}
