/*
 * Stores a file path as a relative part plus a type code for its base directory (the AppData,
 * Public, Temp or Cache folder of the Acr.IO file system), or as a full path under type 0. Both
 * values are XML elements added to a parent for persistence. InitFromFullPath searches the known
 * base directories for one under which the file can be found and records the relative part.
 * GetFullname rebuilds the full path by joining the base directory for the stored type with that
 * relative part. The base-directory table is built on first use and shared by all instances.
 */
using Acr.IO;

using ObbeNex.XMLHelper;
using PlattformSpecific;
using PlattformSpecific.NotificationImpl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ObbeNex.Base
{
    public class CRelPath
    {
        /// <summary>
        /// Type 0 has no entry in the directory table, so paths of this type are used exactly as
        /// stored.
        /// </summary>
        const int RelPath_GlobalDir = 0;
        const int RelPath_FileSystem_AppData = 1;
        const int RelPath_FileSystem_Public = 2;
        const int RelPath_FileSystem_Temp = 3;
        const int RelPath_FileSystem_Cache = 4;
        static Dictionary<int, IDirectory> _DirDict;
        static Dictionary<int, IDirectory> m_DirDict
        {
            get
            {
                if (_DirDict == null)
                {
                    _DirDict = new Dictionary<int, IDirectory>();
                    _DirDict[RelPath_FileSystem_AppData] = FileSystem.Current.AppData;
                    _DirDict[RelPath_FileSystem_Public] = FileSystem.Current.Public;
                    _DirDict[RelPath_FileSystem_Temp] = FileSystem.Current.Temp;
                    _DirDict[RelPath_FileSystem_Cache] = FileSystem.Current.Cache;

                    try
                    {
                        // When the reported cache directory does not exist, a sibling of AppData
                        // named LocalCache is used instead, but only if that folder exists.
                        // Otherwise, or on any exception, the reported cache stays in the table.
                        // Example: AppData at /x/files gives the candidate /x/LocalCache.
                        if (!FileSystem.Current.Cache.Exists)
                        {
                            String NewCacheDir = FileSystem.Current.AppData.Parent.FullName;
                            CPathHelper.AnhaengenDirEnde(ref NewCacheDir);
                            NewCacheDir += "LocalCache";
                            IDirectory newCache = FileSystem.Current.GetDirectory(NewCacheDir);
                            if (newCache.Exists)
                            {
                                _DirDict[RelPath_FileSystem_Cache] = newCache;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return _DirDict;
            }
        }

        public CRelPath(String _XmlNameRelPath, String _XmlNameRelPathTyp)
        {
            m_RelPath = new XMLHelper.XmlElementDataValueString(_XmlNameRelPath);
            // The type element defaults to type 0, so a fresh instance returns its relative value
            // unchanged.
            m_RelPathTyp = new XMLHelper.XmlElementDataValueInteger(_XmlNameRelPathTyp, RelPath_GlobalDir);
        }

        XMLHelper.XmlElementDataValueString m_RelPath;
        XMLHelper.XmlElementDataValueInteger m_RelPathTyp;

        public void AddXmlElement(XMLHelper.XmlElementComplexData Parent, bool bSave, int Version)
        {
            Parent.AddXmlElement(m_RelPath);
            Parent.AddXmlElement(m_RelPathTyp);
        }

        public void CopyFrom(CRelPath Other)
        {
            if (object.ReferenceEquals(this, Other))
            {
                return;
            }
            // A null source resets this instance to an empty path of type 0.
            if (Other == null)
            {
                m_RelPath.Value = "";
                m_RelPathTyp.Value = RelPath_GlobalDir;
                return;
            }
            m_RelPath.Value = Other.m_RelPath.Value;
            m_RelPathTyp.Value = Other.m_RelPathTyp.Value;
        }

        public bool Match(String Suchbegriff)
        {
            if (CCommon.Contains(this.m_RelPath.Value, Suchbegriff))
            {
                return true;
            }
            return false;
        }

        public static String ConvertRelSubDirInAppDataPathToFullPath(IDirectory BaseDir, String RelPath)
        {
            if (string.IsNullOrWhiteSpace(RelPath))
            {
                return RelPath;
            }
            String Result = BaseDir.FullName;
            CPathHelper.AnhaengenDirEnde(ref Result);
            return Result + RelPath;
        }

        /// <summary>
        /// Walks upward from the file's directory, adding each directory's name in front of SubDir,
        /// until BaseDir plus SubDir plus the file name points to an existing file. Example: with
        /// base /d and file /d/a/b/x.txt, /d/x.txt fails and SubDir becomes "b/"; /d/b/x.txt fails
        /// and SubDir becomes "a/b/"; /d/a/b/x.txt exists, giving "a/b/x.txt". Returns null once
        /// the directory reached no longer exists.
        /// </summary>
        private static String ConvertToRelSubDirInAppDataPath_H(IDirectory BaseDir, String SubDir, IDirectory Dir, IFile File)
        {
            StringBuilder sb = new StringBuilder(BaseDir.FullName);
            CPathHelper.AnhaengenDirEnde(sb);
            if (!string.IsNullOrWhiteSpace(SubDir))
            {
                CPathHelper.AnhaengenDirEnde(ref SubDir);
            }
            sb.Append(SubDir);
            sb.Append(File.Name);
            if (FileSystem.Current.GetFile(sb.ToString()).Exists)
            {
                return SubDir + File.Name;
            }
            if (!Dir.Exists)
            {
                return null;
            }
            String NewSubDir = Dir.Name;
            CPathHelper.AnhaengenDirEnde(ref NewSubDir);
            NewSubDir += SubDir;
            return ConvertToRelSubDirInAppDataPath_H(BaseDir, NewSubDir, Dir.Parent, File);
        }

        /// <summary>
        /// Any exception while climbing, such as reaching a directory with no parent, gives null,
        /// which the caller treats as no match.
        /// </summary>
        private static String ConvertToRelSubDirInAppDataPath_H(IDirectory BaseDir, IFile File)
        {
            try
            {
                return ConvertToRelSubDirInAppDataPath_H(BaseDir, "", File.Directory, File);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public void InitFromFullPath(String FullPath)
        {
            String appDataDir = FileSystem.Current.AppData.FullName;
            IFile file = FileSystem.Current.GetFile(FullPath);

            // The first base directory in enumeration order that yields a relative path wins, and
            // its key becomes the stored type.
            foreach (KeyValuePair<int, IDirectory> kvp in m_DirDict)
            {
                String res = ConvertToRelSubDirInAppDataPath_H(kvp.Value, file);
                if (!string.IsNullOrWhiteSpace(res))
                {
                    m_RelPath.Value = res;
                    m_RelPathTyp.Value = kvp.Key;
                    return;
                }
            }
            // Fallback
            CNotificator.DoShowToast("Interner Fehler: " + FullPath + " startet nicht mit einem der möglichen App-Dir");
            // After the toast, the full path is kept as a type-0 path, so GetFullname still
            // returns it unchanged.
            m_RelPath.Value = FullPath;
            m_RelPathTyp.Value = CRelPath.RelPath_GlobalDir;
        }

        public String GetFullname()
        {
            IDirectory PathInfo;
            // A type with no table entry, such as 0, leaves PathInfo null, and the stored value is
            // returned as it is.
            m_DirDict.TryGetValue(m_RelPathTyp.Value, out PathInfo);
            if (PathInfo != null)
            {
                return ConvertRelSubDirInAppDataPathToFullPath(PathInfo, m_RelPath.Value);
            }
            return m_RelPath.Value;
        }

        public String GetRelName()
        {
            return m_RelPath.Value;
        }

        private void InitRelPat(String SubDir, String Filename, int Type)
        {
            m_RelPathTyp.Value = Type;
            IDirectory PathInfo;
            if (!m_DirDict.TryGetValue(Type, out PathInfo))
            {
                return;
            }
            // The subdirectory is created before the path is recorded. An empty SubDir gives just
            // the file name, while "logs" and "a.txt" give "logs/a.txt" on Android.
            PathInfo.CreateSubdirectory(SubDir);
            String rel = SubDir;
            CPathHelper.AnhaengenDirEnde(ref rel);
            m_RelPath.Value = rel + Filename;
        }

        public void InitRelPath_AppData(String SubDir, String Filename)
        {
            InitRelPat(SubDir, Filename, RelPath_FileSystem_AppData);
        }

        public bool IsEqual(CRelPath Other)
        {
            if (object.ReferenceEquals(this, Other))
            {
                return true;
            }
            // Two paths are equal only when both the relative part and the type match.
            if (CCompare.Compare(this.m_RelPath, Other.m_RelPath) != 0) return false;
            if (CCompare.Compare(this.m_RelPathTyp, Other.m_RelPathTyp) != 0) return false;
            return true;
        }

        public void InitFromFullGlobalPath(String GlobalFilename)
        {
            m_RelPath.Value = GlobalFilename;
            m_RelPathTyp.Value = CRelPath.RelPath_GlobalDir;
        }
    }
}
