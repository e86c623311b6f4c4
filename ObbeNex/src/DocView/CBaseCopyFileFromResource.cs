using System;
using System.IO;
using Acr.IO;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CBaseCopyFileFromResource : CBaseResourceStreamReader
    {
        IDirectory m_RootDir;

        string m_DestName;
        string m_TempDir;
        public string m_RelAppDataFileName => m_TempDir + "/" + m_DestName;
        public string m_FullFileName => Path.Combine(m_RootDir.FullName, m_TempDir ?? "", m_DestName);

        public CBaseCopyFileFromResource(string _TempDir, string _DestName)
        {
            m_RootDir =  Acr.IO.FileSystem.Current.AppData;
            m_DestName = _DestName;
            m_TempDir = _TempDir;
        }
        IDirectory GetDir()
        {
            if (string.IsNullOrEmpty(m_TempDir))
            {
                return m_RootDir;
            }
            // Erzeugt es bei Bedarf
            return m_RootDir.CreateSubdirectory(m_TempDir);
        }

        public Stream GetStreamForRead()
        {
            return GetDir().CreateFile(m_DestName)?.OpenRead();
        }

        protected override CSuccessResult Read(Stream SrcStream)
        {
			try
            {
                // Kopiere die Datei in ein Lokales Verzeichnis
                var DestFile = GetDir().CreateFile(m_DestName);
                if (DestFile != null)
                {
                    using (var DestStream = DestFile.OpenWrite())
                    {
                        if (DestStream != null)
                        {
#if WINDOWS_UWP
                            SrcStream.CopyTo(DestStream);
#else
                        SrcStream.CopyTo(DestStream);
#endif
                            return CSuccessResult.OK();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                return CSuccessResult.Fehler("Fehler beim Kopieren der Datei: " + ex.Message);
            }
            return CSuccessResult.Fehler("Fehler beim Kopieren der Datei");
        }
    }
}
