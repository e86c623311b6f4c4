// Stand-in for Mono.Android's Android.Content (Context, Intent, ComponentName, ContentUris, BroadcastReceiver),
// Android.Content.PM (ConfigChanges) and Android.Net (Uri, ConnectivityManager) as used by PlattformSpecific.Android and the app head.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.OS;
using Java.Lang;
using Xamarin.Forms.Platform.Android;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string NotificationService = "notification";
        public const string JobSchedulerService = "jobscheduler";

        static readonly Dictionary<string, Java.Lang.Object> s_Services = new Dictionary<string, Java.Lang.Object>();

        public virtual string PackageName => AndroidHostRuntime.PackageName;
        public virtual Context ApplicationContext => global::Android.App.Application.Context;

        /// <summary>The phone's system services, one instance each per process; null for an unknown name.</summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            lock (s_Services)
            {
                if (!s_Services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        ConnectivityService => new global::Android.Net.ConnectivityManager(),
                        DownloadService => new global::Android.App.DownloadManager(),
                        NotificationService => new global::Android.App.NotificationManager(),
                        JobSchedulerService => new global::Android.App.Job.JobScheduler(),
                        _ => null
                    };
                    if (service != null)
                        s_Services[name] = service;
                }
                return service;
            }
        }

        /// <summary>Delivers an explicit broadcast (intent with a component) to a new receiver on the main thread.</summary>
        public void SendBroadcast(Intent intent)
        {
            var type = intent.Component?.Type;
            // Intents without a component, or naming a type that is not a concrete
            // BroadcastReceiver, are dropped silently; on Android an implicit broadcast also
            // reaches registered receivers whose filters match.
            if (type == null || !typeof(BroadcastReceiver).IsAssignableFrom(type) || type.IsAbstract)
                return;
            var ctx = ApplicationContext;
            AndroidHostRuntime.Looper.Post(() => ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(ctx, new Intent(intent)));
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context pkg, Class cls) : this(pkg.PackageName, cls.Type) { }
        public ComponentName(Context pkg, Type cls) : this(pkg.PackageName, cls) { }
        ComponentName(string package, Type type) { PackageName = package; Type = type; }

        public string PackageName { get; }
        public Type Type { get; }
        public string ClassName => Type.FullName;
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override bool Equals(object obj) => obj is ComponentName c && c.PackageName == PackageName && c.Type == Type;
        public override int GetHashCode() => FlattenToString().GetHashCode();
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    public enum IntentUriType
    {
        None = 0, AndroidAppScheme = 2
    }

    public class Intent : Java.Lang.Object
    {
        Bundle m_Extras;
        readonly List<string> m_Categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) : this(packageContext, new Class(type)) { }
        public Intent(Context packageContext, Class cls) { Component = new ComponentName(packageContext, cls); }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Package = o.Package; Component = o.Component;
            m_Categories.AddRange(o.m_Categories);
            if (o.m_Extras != null) m_Extras = new Bundle(o.m_Extras);
        }

        public string Action { get; set; }
        public global::Android.Net.Uri Data { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(global::Android.Net.Uri data) { Data = data; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent AddCategory(string category) { if (!m_Categories.Contains(category)) m_Categories.Add(category); return this; }

        Intent Put(string name, object value) { (m_Extras ??= new Bundle()).m_Values[name] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, int[] value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value == null ? null : new List<string>(value));
        public Intent PutExtras(Bundle extras) { (m_Extras ??= new Bundle()).PutAll(extras); return this; }

        object Get(string name) => m_Extras?.Get(name);
        public string GetStringExtra(string name) => Get(name) as string;
        public int GetIntExtra(string name, int defaultValue) => Get(name) is int i ? i : defaultValue;
        public int[] GetIntArrayExtra(string name) => Get(name) as int[];
        public IList<string> GetStringArrayListExtra(string name) => Get(name) as IList<string>;

        /// <summary>The intent as URI ("android-app://pkg#Intent;...;end" or "intent:data#Intent;...;end").</summary>
        public string ToUri(IntentUriType flags)
        {
            var sb = new StringBuilder();
            // Android writes the intent: prefix only when the URI_INTENT_SCHEME flag is set and
            // otherwise starts with the bare data; this stub writes it for None as well, so
            // ToString differs from Android's.
            if ((flags & IntentUriType.AndroidAppScheme) != 0 && Package != null)
                sb.Append("android-app://").Append(Package).Append(Data?.ToString() ?? "");
            else
                sb.Append("intent:").Append(Data?.ToString() ?? "");
            sb.Append("#Intent;");
            if (Action != null) sb.Append("action=").Append(global::Android.Net.Uri.Encode(Action)).Append(';');
            foreach (var c in m_Categories) sb.Append("category=").Append(global::Android.Net.Uri.Encode(c)).Append(';');
            if (Package != null && (flags & IntentUriType.AndroidAppScheme) == 0) sb.Append("package=").Append(Package).Append(';');
            // Android writes the component in its short flattened form, where a class inside the
            // package starts with a dot; this stub always writes the full package/class string.
            if (Component != null) sb.Append("component=").Append(Component.FlattenToString()).Append(';');
            if (m_Extras != null)
                foreach (var kv in m_Extras.m_Values.OrderBy(kv => kv.Key, StringComparer.Ordinal))
                {
                    string prefix = kv.Value switch { string _ => "S", int _ => "i", _ => null };
                    string value = Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
                    if (prefix != null)
                        sb.Append(prefix).Append('.').Append(global::Android.Net.Uri.Encode(kv.Key)).Append('=').Append(global::Android.Net.Uri.Encode(value)).Append(';');
                }
            sb.Append("end");
            return sb.ToString();
        }

        public override string ToString() => "Intent { " + ToUri(IntentUriType.None) + " }";
    }

    public static class ContentUris
    {
        public static global::Android.Net.Uri WithAppendedId(global::Android.Net.Uri contentUri, long id)
        {
            return global::Android.Net.Uri.Parse(contentUri.ToString().TrimEnd('/') + "/" + id);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128, ScreenSize = 1024
    }
}

namespace Android.Net
{
    /// <summary>android.net.Uri: an immutable URI string (relative ones allowed).</summary>
    public class Uri : Java.Lang.Object
    {
        readonly string m_Text;
        Uri(string text) { m_Text = text; }

        public static readonly Uri Empty = new Uri("");
        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));
        /// <summary>
        /// Android's Uri.encode returns null for null and leaves ! ' ( ) * unescaped, whereas here
        /// null gives an empty string and EscapeDataString escapes those characters.
        /// </summary>
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");

        /// <summary>The part before the first ':' if it comes before any '/', '?' or '#'; null for a relative URI.</summary>
        public string Scheme
        {
            get
            {
                int i = m_Text.IndexOf(':');
                return i > 0 && m_Text.IndexOfAny(new[] { '/', '?', '#' }, 0, i) < 0 ? m_Text.Substring(0, i) : null;
            }
        }

        public string Path
        {
            get
            {
                string s = m_Text;
                int cut = s.IndexOfAny(new[] { '?', '#' });
                if (cut >= 0) s = s.Substring(0, cut);
                // For an opaque URI such as mailto:a@b Android's getPath gives null, while this
                // stub returns the decoded text after the scheme, here a@b.
                if (Scheme != null)
                {
                    s = s.Substring(Scheme.Length + 1);
                    if (s.StartsWith("//")) { int p = s.IndexOf('/', 2); s = p < 0 ? "" : s.Substring(p); }
                }
                return System.Uri.UnescapeDataString(s);
            }
        }

        public override string ToString() => m_Text;
        public override bool Equals(object obj) => obj is Uri u && u.m_Text == m_Text;
        public override int GetHashCode() => m_Text.GetHashCode();
    }

    /// <summary>The stand-in phone's network: always connected, never metered.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public bool IsActiveNetworkMetered => false;
    }
}
