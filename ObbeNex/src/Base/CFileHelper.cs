/*
 * Collects static helpers for file names, sizes and contents. Name handling splits on the last
 * slash or backslash and the last dot. The case-insensitive lookups build on that split to compare
 * root name and extension separately. Other helpers format byte counts, replace characters not
 * allowed in file names, and read a file as Base64.
 */
namespace ObbeNex.Base
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Acr.IO;

    public static class CFileHelper
    {
        /// <summary>
        /// These are the characters that IsCorrectFileName replaces with '_'.
        /// </summary>
        const string FalscheZeichenFuerDateinamen = "\\/:*?\"<>|";

        public static string GetFilenameWithoutExtension(string _name)
        {
            // The path is removed first, so a dot in a folder name is not taken as the extension;
            // "a/b.tar.gz" gives "b.tar".
            string name = GetFilename(_name);

            if (name == null)
                return name;

            int Nr = name.LastIndexOf('.');
            if (Nr < 0)
                return name;

            return name.Substring(0, Nr);

        }

        public static string GetExtension(string name)
        {
            if (name == null)
                return "";

            // The extension is returned without the dot. A name without a dot, or null, gives an
            // empty string.
            int Nr = name.LastIndexOf('.');
            if (Nr < 0)
                return "";

            return name.Substring(Nr + 1);
        }

        public static string GetFilename(string name)
        {
            if (name == null)
                return name;

            // Both separators are accepted, so Windows-style and Unix-style paths are handled.
            int Pos = name.LastIndexOfAny(new char[] { '\\', '/' });
            if (Pos < 0)  // nur Dateiname ohne Pfad
                return name;

            // For "dir/x.txt", Pos is 3 and 5 characters remain.
            int VorhandeneZeichenImDateinamen = name.Length - Pos - 1;
            if (VorhandeneZeichenImDateinamen <= 0)
                return ""; // leerer Dateiname, da der String mit '/' endet

            return name.Substring(Pos + 1, VorhandeneZeichenImDateinamen);
        }

        public static string GetFileSizeText(long FileSize)
        {
            // The thresholds are strict, so exactly 1024 bytes prints as "1024 B", while 1536
            // bytes goes to the kB branch as 1.5.
            if (FileSize > 1024 * 1024 * 1024)   // xx GB
            {
                return string.Format("{0} GB", CCommon.FormatLocale(FileSize / 1024.0 / 1024 / 1024, 2, true));
            }
            if (FileSize > 1024 * 1024)   // xx MB
            {
                return string.Format("{0} MB", CCommon.FormatLocale(FileSize / 1024.0 / 1024, 2, true));
            }
            if (FileSize > 1024)   // xx kB
            {
                return string.Format("{0} kB", CCommon.FormatLocale(FileSize / 1024.0, 2, true));
            }
            return string.Format("{0} B", FileSize);   // xx Bytes
        }

        /// <summary>
        /// prüft ob der Dateiname korrekt ist = keines der Zeichen: \ / : * ? " &lt; &gt; |
        /// wenn nicht korrekt, dann wird das unzulässige Zeichen im Dateinamen durch '_' ersetzt.
        /// </summary>
        public static CSuccessResult IsCorrectFileName(ref string Filename)
        {
            if (string.IsNullOrWhiteSpace(Filename))
                return CSuccessResult.Fehler("Bitte geben Sie einen Projektnamen ein.");

            StringBuilder sb = new StringBuilder();
            bool bKorrektNameOhneAenderung = true;
            for (int i = 0; i < Filename.Length; i++)
            {
                char c = Filename[i];
                if (FalscheZeichenFuerDateinamen.Contains(c))
                {
                    bKorrektNameOhneAenderung = false;
                    sb.Append('_');
                }
                else
                    sb.Append(c);
            }

            // The ref argument is only rewritten when a character had to be replaced.
            if (bKorrektNameOhneAenderung)
                return CSuccessResult.OK();

            // The corrected name is written back, but the result is still an error.
            Filename = sb.ToString();

            return CSuccessResult.Fehler("Bitte geben Sie einen korrekten Dateinamen ein!");
        }

        public static bool GetFileContentAsBase64(string Filename, out string Base64, out string Extension )
        {
            Base64    = "";
            Extension = "";

            // A missing file yields false, with both outputs empty.
            IFile ifile = FileSystem.Current.GetFile(Filename);
            if (!ifile.Exists)
                return false;

            Extension = GetExtension(Filename);

            // The whole file is copied into memory before encoding.
            using (Stream fileStream = ifile.OpenRead())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    fileStream.CopyTo(ms);
                    Base64 = Convert.ToBase64String(ms.ToArray());
                    return true;
                }
            }
        }


        /// <summary>
        /// gibt alle Dateien mit gleichem Namen unabhängig von der Groß-/Kleinschreibung vom Dateisystem zurück
        /// </summary>
        /// <param name="folder">lokales Verzeichniss mit den Dateien</param>
        /// <param name="Filename">zu suchender Filename</param>
        /// <param name="FoundFiles">Liste zum Hinzufügen der gefundenen Dateien</param>
        public static void GetAllFilesMitGleicherGrossKleinschreibung(IDirectory folder, string Filename, List<IFile> FoundFiles)
        {
            string Ext = GetExtension(Filename);
            string rootname    = GetFilenameWithoutExtension(Filename);

            foreach (IFile ifile in folder.Files)
            {
                // Root name and extension must both match, ignoring case; "Bild.JPG" matches a
                // search for "bild.jpg".
                if(CCompare.CompareNoCase(Ext, GetExtension(ifile.Name))      ==0 && 
                   CCompare.CompareNoCase(rootname, GetFilenameWithoutExtension(ifile.Name) )==0          )
                {
                    FoundFiles.Add(ifile);
                }
            }
        }

        /// <summary>
        /// gibt wenn eindeutig die Datei mit dem Filename zurück, ansonsten null
        /// </summary>
        public static IFile GetFileWennEindeutigGrossKleinschreibung(IDirectory folder, string Filename)
        {
            List<IFile> Found = new List<IFile>();
            GetAllFilesMitGleicherGrossKleinschreibung(folder, Filename, Found);
            // Null is returned both when nothing matches and when several files differ only by
            // case.
            if( Found.Count ==1)
                return Found[0];

            return null;
        }
    }
}
