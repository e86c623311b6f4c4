// Stand-in for Mono.Android's Android.Widget (Toast, TextView/EditText, RemoteViews, RemoteViewsService),
// Android.Views (View, ViewGroup, touch: View.Touch, MotionEvent), Android.Appwidget (AppWidgetProvider, AppWidgetManager) and Android.Text
// (SpannableString, StyleSpan). Shown toasts and the placed home-screen widgets are kept for the host to print.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;
using Xamarin.Forms.Platform.Android;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public Drawable Background { get; set; } = new Drawable();
        public bool IsFocused { get; private set; }
        /// <summary>
        /// Always takes focus and returns true in this stub; Android returns false and leaves focus
        /// unchanged for a view that cannot take focus.
        /// </summary>
        public bool RequestFocus() { IsFocused = true; return true; }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        /// <summary>Touches on this view (the host delivers them through AndroidHostRuntime.Touch).</summary>
        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>Hands the event to the Touch handlers; true if one handled it (Handled is preset to true).</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            var handler = Touch;
            if (handler == null)
                return false;
            var args = new TouchEventArgs(true, e);
            handler(this, args);
            return args.Handled;
        }
    }

    public enum MotionEventActions
    {
        Down = 0, Up = 1, Move = 2, Cancel = 3, PointerDown = 5, PointerUp = 6
    }

    /// <summary>A touch event of one pointer; coordinates in pixels relative to the view that gets it.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly int m_PointerId;
        readonly float m_X, m_Y;

        public MotionEvent(MotionEventActions action, int pointerId, float x, float y) { ActionMasked = action; m_PointerId = pointerId; m_X = x; m_Y = y; }

        public MotionEventActions ActionMasked { get; }
        /// <summary>
        /// This stub holds exactly one pointer, so the index arguments below are ignored and any
        /// index gives that pointer; Android throws for an index that is not below PointerCount.
        /// </summary>
        public int ActionIndex => 0;
        public int PointerCount => 1;
        public int GetPointerId(int pointerIndex) => m_PointerId;
        public float GetX(int pointerIndex) => m_X;
        public float GetY(int pointerIndex) => m_Y;
        internal MotionEvent Offset(float dx, float dy) => new MotionEvent(ActionMasked, m_PointerId, m_X + dx, m_Y + dy);
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0, Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration) { Text = text; Duration = duration; }
        public string Text { get; }
        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);
        /// <summary>Shows the toast: the host prints AndroidHostRuntime.Toasts and clears the list.</summary>
        public void Show() => AndroidHostRuntime.AddToast(Text);
    }

    public class TextView : global::Android.Views.View
    {
        public TextView(Context context) : base(context) { }
        public virtual string Text { get; set; } = "";
    }

    public class EditText : TextView
    {
        string m_Text = "";
        public EditText(Context context) : base(context) { }

        /// <summary>Setting the text puts the cursor behind it, as after typing.</summary>
        public override string Text
        {
            get => m_Text;
            set { m_Text = value ?? ""; SelectionStart = SelectionEnd = m_Text.Length; }
        }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        public void SetSelection(int start, int stop)
        {
            // Throws System.IndexOutOfRangeException, where Android throws
            // Java.Lang.IndexOutOfBoundsException, so a catch for the Java type does not see this
            // one.
            if (start < 0 || stop < 0 || start > m_Text.Length || stop > m_Text.Length)
                throw new IndexOutOfRangeException("setSelection(" + start + ", " + stop + ") out of range for length " + m_Text.Length);
            SelectionStart = start;
            SelectionEnd = stop;
        }
    }

    /// <summary>A view hierarchy description: per view id the values set on it ("Text", "TextSize", ...).</summary>
    public class RemoteViews : Java.Lang.Object
    {
        readonly Dictionary<(int, string), object> m_Values = new Dictionary<(int, string), object>();

        public RemoteViews(string packageName, int layoutId) { Package = packageName; LayoutId = layoutId; }
        public string Package { get; }
        public int LayoutId { get; }

        void Set(int viewId, string what, object value) => m_Values[(viewId, what)] = value;
        public object Get(int viewId, string what) => m_Values.TryGetValue((viewId, what), out var v) ? v : null;
        public string GetText(int viewId) => Get(viewId, "Text")?.ToString();

        public void SetTextViewText(int viewId, string text) => Set(viewId, "Text", text);
        public void SetTextViewText(int viewId, ICharSequence text) => Set(viewId, "Text", text);
        public void SetTextViewTextSize(int viewId, int units, float size) { Set(viewId, "TextSizeUnit", (global::Android.Util.ComplexUnitType)units); Set(viewId, "TextSize", size); }
        public void SetImageViewResource(int viewId, int srcId) => Set(viewId, "ImageResource", srcId);
        public void SetEmptyView(int viewId, int emptyViewId) => Set(viewId, "EmptyView", emptyViewId);
        public void SetRemoteAdapter(int viewId, Intent intent) => Set(viewId, "RemoteAdapter", intent);
        public void SetOnClickPendingIntent(int viewId, global::Android.App.PendingIntent pendingIntent) => Set(viewId, "OnClick", pendingIntent);
        public void SetPendingIntentTemplate(int viewId, global::Android.App.PendingIntent pendingIntentTemplate) => Set(viewId, "PendingIntentTemplate", pendingIntentTemplate);
        public void SetOnClickFillInIntent(int viewId, Intent fillInIntent) => Set(viewId, "FillInIntent", fillInIntent);

        internal IEnumerable<(int, Intent)> RemoteAdapters => m_Values.Where(kv => kv.Key.Item2 == "RemoteAdapter").Select(kv => (kv.Key.Item1, (Intent)kv.Value));
    }

    public abstract class RemoteViewsService : global::Android.App.Service
    {
        public abstract IRemoteViewsFactory OnGetViewFactory(Intent intent);

        public interface IRemoteViewsFactory
        {
            int Count { get; }
            RemoteViews GetViewAt(int position);
            void OnCreate();
            void OnDataSetChanged();
        }
    }
}

namespace Android.Appwidget
{
    public class AppWidgetProvider : BroadcastReceiver
    {
        /// <summary>Dispatches the widget broadcasts; an update with widget ids calls OnUpdate.</summary>
        public override void OnReceive(Context context, Intent intent)
        {
            // Only the update broadcast is handled in this stub; Android's provider also
            // dispatches the deleted, enabled, disabled and options-changed broadcasts to their
            // own callbacks.
            if (intent.Action == AppWidgetManager.ActionAppwidgetUpdate)
            {
                var ids = intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds);
                if (ids != null && ids.Length > 0)
                    OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
            }
        }

        // The framework's default handles nothing; providers override it.
        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
    }

    /// <summary>The home screen's widgets: none is placed on this phone, so updates find no widget of a provider.</summary>
    public class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetIds = "appWidgetIds";

        static readonly AppWidgetManager s_Instance = new AppWidgetManager();

        class CWidget
        {
            public ComponentName Provider;
            public global::Android.Widget.RemoteViews Views;
            public readonly Dictionary<int, global::Android.Widget.RemoteViewsService.IRemoteViewsFactory> Factories = new Dictionary<int, global::Android.Widget.RemoteViewsService.IRemoteViewsFactory>();
            public readonly Dictionary<int, List<global::Android.Widget.RemoteViews>> Rows = new Dictionary<int, List<global::Android.Widget.RemoteViews>>();
        }
        readonly Dictionary<int, CWidget> m_Widgets = new Dictionary<int, CWidget>();

        public static AppWidgetManager GetInstance(Context context) => s_Instance;

        public int[] GetAppWidgetIds(ComponentName provider)
        {
            lock (m_Widgets)
                return m_Widgets.Where(kv => kv.Value.Provider.Equals(provider)).Select(kv => kv.Key).OrderBy(i => i).ToArray();
        }

        public void UpdateAppWidget(int appWidgetId, global::Android.Widget.RemoteViews views)
        {
            lock (m_Widgets)
                if (m_Widgets.TryGetValue(appWidgetId, out var w))
                    w.Views = views;
        }

        /// <summary>Rebuilds the rows of the list view through its RemoteViewsService factory (OnDataSetChanged, GetViewAt).</summary>
        public void NotifyAppWidgetViewDataChanged(int[] appWidgetIds, int viewId)
        {
            foreach (var id in appWidgetIds)
            {
                CWidget w;
                lock (m_Widgets)
                    if (!m_Widgets.TryGetValue(id, out w) || w.Views == null)
                        continue;
                var intent = w.Views.RemoteAdapters.Where(a => a.Item1 == viewId).Select(a => a.Item2).FirstOrDefault();
                var type = intent?.Component?.Type;
                if (type == null)
                    continue;
                if (!w.Factories.TryGetValue(viewId, out var factory))
                {
                    // Runs synchronously on the calling thread and creates the service through its
                    // parameterless constructor, skipping the service lifecycle that Android goes
                    // through before OnGetViewFactory.
                    factory = ((global::Android.Widget.RemoteViewsService)Activator.CreateInstance(type)).OnGetViewFactory(intent);
                    factory.OnCreate();
                    w.Factories[viewId] = factory;
                }
                factory.OnDataSetChanged();
                var rows = new List<global::Android.Widget.RemoteViews>();
                for (int i = 0; i < factory.Count; i++)
                    rows.Add(factory.GetViewAt(i));
                lock (m_Widgets)
                    w.Rows[viewId] = rows;
            }
        }
    }
}

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17
    }

    public class SpannableString : Java.Lang.Object, ICharSequence
    {
        readonly string m_Text;
        readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> m_Spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(string source) { m_Text = source ?? ""; }

        public int Length() => m_Text.Length;
        public override string ToString() => m_Text;
        public IList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans => m_Spans;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Throws System.IndexOutOfRangeException, where Android throws
            // Java.Lang.IndexOutOfBoundsException for a span outside the text.
            if (start < 0 || end > m_Text.Length || start > end)
                throw new IndexOutOfRangeException("setSpan (" + start + " ... " + end + ") ends beyond length " + m_Text.Length);
            m_Spans.Add((what, start, end, flags));
        }
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }
}
