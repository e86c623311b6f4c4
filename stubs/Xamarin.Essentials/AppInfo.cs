// Stand-in for Xamarin.Essentials AppInfo, DeviceInfo, DeviceDisplay and Clipboard (headless phone:
// Android, phone idiom, 1080x1920 pixels at density 2.625 as stubs/Android's Device.Info; theme from
// <data>/theme.txt, default Light; clipboard in memory).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum AppTheme { Unspecified, Light, Dark }

    public static class AppInfo
    {
        public static AppTheme RequestedTheme
        {
            get
            {
                AppTheme Theme;
                // Xamarin.Essentials reports the system theme; here it comes from theme.txt, and a
                // missing or unparsable file gives Light, not Unspecified.
                return Enum.TryParse(CDataFolder.ReadText("theme.txt"), true, out Theme) ? Theme : AppTheme.Light;
            }
        }

        // die Einstellungsseite des Geräts gibt es hier nicht: der Aufruf wird in <data>/Outbox/settings.log vermerkt
        public static void ShowSettingsUI()
        {
            Directory.CreateDirectory(CDataFolder.Outbox);
            File.AppendAllText(Path.Combine(CDataFolder.Outbox, "settings.log"), DateTime.Now.ToString("s") + " ShowSettingsUI" + Environment.NewLine);
        }
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// Always the same values, unlike Xamarin.Essentials, which measures the actual screen.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625);
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string m_Name;
        DevicePlatform(string Name) { m_Name = Name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => m_Name == other.m_Name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => m_Name?.GetHashCode() ?? 0;
        public override string ToString() => m_Name ?? "";
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string m_Name;
        DeviceIdiom(string Name) { m_Name = Name; }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");

        public bool Equals(DeviceIdiom other) => m_Name == other.m_Name;
        public override bool Equals(object obj) => obj is DeviceIdiom i && Equals(i);
        public override int GetHashCode() => m_Name?.GetHashCode() ?? 0;
        public override string ToString() => m_Name ?? "";
        public static bool operator ==(DeviceIdiom a, DeviceIdiom b) => a.Equals(b);
        public static bool operator !=(DeviceIdiom a, DeviceIdiom b) => !a.Equals(b);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public static class Clipboard
    {
        /// <summary>
        /// Held in process memory, not the system clipboard, so the text is gone when the process
        /// exits.
        /// </summary>
        static string m_Text;

        public static Task SetTextAsync(string text)
        {
            m_Text = text;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(m_Text);
    }
}
