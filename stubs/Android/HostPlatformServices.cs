// Stand-in for the platform services that Xamarin.Forms.Platform.Android registers in Forms.Init: IPlatformServices
// (main-thread queue and timers on the host's loop, RuntimePlatform "Android", named sizes, a text-size estimate
// for native views), DeviceInfo (a 1080x1920 phone at 2.625), the animation Ticker, ISystemResourcesProvider,
// IDeserializer (Application.Properties in <data folder>/PropertyStore.forms) and the isolated storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Implements the Xamarin.Forms platform services on the host looper. Main-thread posts,
    /// repeating timers and the animation ticker all run through AndroidHostRuntime.Looper, while
    /// Application.Properties and isolated storage are files under AndroidHostRuntime.DataFolder.
    /// Unlike Xamarin.Forms on a device, the theme is always Light, opened URIs are only added to a
    /// list rather than launched, and native sizes come from a character-count estimate rather than
    /// from measuring a native view.
    /// </summary>
    sealed class HostPlatformServices : IPlatformServices
    {
        static readonly HttpClient s_Http = new HttpClient();

        public bool IsInvokeRequired => !AndroidHostRuntime.Looper.IsMainThread;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => AndroidHostRuntime.Looper.Post(action);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => s_Http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new HostIsolatedStorage();
        public void OpenUriAction(Uri uri) { lock (AndroidHostRuntime.OpenedUris) AndroidHostRuntime.OpenedUris.Add(uri); }
        public void QuitApplication() => AndroidHostRuntime.QuitRequested = true;

        /// <summary>Runs the callback on the main thread every interval (host clock) while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var delay = interval < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : interval;
            void Tick()
            {
                if (callback())
                    AndroidHostRuntime.Looper.PostDelayed(Tick, delay);
            }
            AndroidHostRuntime.Looper.PostDelayed(Tick, delay);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        /// <summary>
        /// Size of a native view: text views about 0.55 em per character and 1.2 em per line, wrapped at the offered
        /// width; input views and buttons with 16 dp padding and at least 48 dp; other leaf views 40x40.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text;
            double fontSize;
            bool input = true;
            switch (view)
            {
                case Label l: text = l.FormattedText?.ToString() ?? l.Text; fontSize = l.FontSize; input = false; break;
                case Button b: text = b.Text; fontSize = b.FontSize; break;
                case Entry e: text = string.IsNullOrEmpty(e.Text) ? e.Placeholder : e.Text; fontSize = e.FontSize; break;
                case Editor ed: text = string.IsNullOrEmpty(ed.Text) ? ed.Placeholder : ed.Text; fontSize = ed.FontSize; break;
                case SearchBar s: text = string.IsNullOrEmpty(s.Text) ? s.Placeholder : s.Text; fontSize = s.FontSize; break;
                case Picker p: text = p.SelectedItem?.ToString() ?? p.Title; fontSize = p.FontSize; break;
                case DatePicker d: text = d.Date.ToString(d.Format); fontSize = d.FontSize; break;
                case TimePicker t: text = DateTime.Today.Add(t.Time).ToString(t.Format); fontSize = t.FontSize; break;
                case Switch _: return new SizeRequest(new Size(52, 32));
                case CheckBox _: return new SizeRequest(new Size(32, 32));
                default: return new SizeRequest(new Size(40, 40));
            }
            if (fontSize <= 0)
                fontSize = 14;
            double pad = input ? 16 : 0;
            double maxWidth = double.IsInfinity(widthConstraint) || double.IsNaN(widthConstraint) ? double.PositiveInfinity : Math.Max(1, widthConstraint - 2 * pad);
            double width = 0;
            int lines = 0;
            foreach (var line in (text ?? "").Split('\n'))
            {
                double lineWidth = line.Length * 0.55 * fontSize;
                lines += lineWidth > maxWidth ? (int)Math.Ceiling(lineWidth / maxWidth) : 1;
                width = Math.Max(width, Math.Min(lineWidth, maxWidth));
            }
            var size = new Size(Math.Ceiling(width + 2 * pad), Math.Ceiling(lines * 1.2 * fontSize + pad));
            if (input)
                size = new Size(Math.Max(size.Width, 48), Math.Max(size.Height, 48));
            return new SizeRequest(size);
        }
    }

    sealed class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(1080 / ScalingFactor, 1920 / ScalingFactor);
        public override double ScalingFactor => 2.625;
    }

    /// <summary>Animation ticker: a 16 ms timer on the host's clock while animations run.</summary>
    sealed class HostTicker : Ticker
    {
        int m_Generation;

        protected override void EnableTimer()
        {
            int generation = Interlocked.Increment(ref m_Generation);
            void Tick()
            {
                if (generation != m_Generation)
                    return;
                SendSignals(16);
                if (generation == m_Generation)
                    AndroidHostRuntime.Looper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
            }
            AndroidHostRuntime.Looper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
        }

        protected override void DisableTimer() => Interlocked.Increment(ref m_Generation);
    }

    sealed class HostSystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// This stub returns an empty dictionary, whereas Xamarin.Forms on Android fills the system
        /// resources with the Device.Styles text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties as XML (DataContractSerializer) in the data folder, as the phone keeps them in its app storage.</summary>
    sealed class HostDeserializer : IDeserializer
    {
        const string PropertyStoreFile = "PropertyStore.forms";
        static string FilePath => Path.Combine(AndroidHostRuntime.DataFolder, PropertyStoreFile);
        static readonly object s_Lock = new object();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            lock (s_Lock)
            {
                if (!File.Exists(FilePath))
                    return Task.FromResult<IDictionary<string, object>>(null);
                try
                {
                    using (var stream = File.OpenRead(FilePath))
                        return Task.FromResult((IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
                }
                catch (Exception e) when (e is SerializationException || e is System.Xml.XmlException)
                {
                    Log.Warning("Xamarin.Forms PropertyStore", $"Exception while reading Application properties: {e}");
                    return Task.FromResult<IDictionary<string, object>>(null);
                }
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (s_Lock)
            {
                Directory.CreateDirectory(AndroidHostRuntime.DataFolder);
                string tmp = FilePath + ".tmp";
                try
                {
                    using (var stream = File.Create(tmp))
                        new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
                    File.Move(tmp, FilePath, true);
                }
                catch (SerializationException e)
                {
                    Log.Warning("Xamarin.Forms PropertyStore", $"Exception while writing Application properties: {e}");
                }
            }
            return Task.CompletedTask;
        }
    }

    sealed class HostIsolatedStorage : IIsolatedStorageFile
    {
        static string Full(string path) => Path.Combine(AndroidHostRuntime.DataFolder, "IsolatedStorage", path);

        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
