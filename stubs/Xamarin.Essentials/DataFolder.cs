// Stand-in for Xamarin.Essentials: data folder of the stand-ins (env VELVIREX_DATA, default ~/.velvirex)
// and the outbox where e-mails and shares land.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    internal static class CDataFolder
    {
        public static string Get()
        {
            string Data = Environment.GetEnvironmentVariable("VELVIREX_DATA");
            if (String.IsNullOrEmpty(Data))
                Data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".velvirex");
            return Data;
        }

        // Inhalt einer Datei im Datenordner, null wenn nicht vorhanden
        public static string ReadText(string Name)
        {
            string FName = Path.Combine(Get(), Name);
            return File.Exists(FName) ? File.ReadAllText(FName).Trim() : null;
        }

        public static string Outbox => Path.Combine(Get(), "Outbox");

        // neuer Ordner <data>/Outbox/<Zeitstempel>
        public static string CreateOutboxFolder()
        {
            string Stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            string Folder = Path.Combine(Outbox, Stamp);
            for (int i = 2; Directory.Exists(Folder); i++)
                Folder = Path.Combine(Outbox, Stamp + "-" + i);
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        public static void CopyInto(string Folder, string FullPath)
        {
            File.Copy(FullPath, Path.Combine(Folder, Path.GetFileName(FullPath)), true);
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
