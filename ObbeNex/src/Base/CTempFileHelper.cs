/*
 * Creates temporary files named "tmp<n>.<ext>", either in a subdirectory of app data or in a given
 * directory. A process-wide counter supplies the candidate numbers. Any candidate whose name
 * already exists in the directory is skipped, and the first free name is created there. The
 * shorter overloads all route into the four-argument overload and return only the name; the
 * directory-only overload uses the extension "$$$".
 */
using System;
using System.Threading;
using Acr.IO;
using SkiaSharp;

namespace ObbeNex.Base
{
    public static class CTempFileHelper
    {
        /// <summary>
        /// Shared by all callers and changed only through Interlocked, so the first ID handed out
        /// is 1.
        /// </summary>
        private static int LastTempID;


        ///<summary>
        ///This function returns a unique integer every time it is called.
        ///</summary>
        ///<returns>This function returns a unique integer every time it is called.</returns>
        private static int GetNextTempID()
        {
            // The atomic increment stops concurrent callers from getting the same number. Past
            // int.MaxValue it wraps to int.MinValue.
            return Interlocked.Increment(ref LastTempID);
        }

        public static void CreateTempFile(String RelAppDataSubDir, String Extension, out IDirectory TempDir, out String TempFileName, out IFile ResultFile)
        {
            // The created subdirectory goes back through TempDir, so the caller can reach the file
            // again by name.
            TempDir = FileSystem.Current.AppData.CreateSubdirectory(RelAppDataSubDir);
            CreateTempFile(Extension, TempDir, out TempFileName, out ResultFile);
        }

        public static void CreateTempFile(String Extension, IDirectory TempDir, out String TempFileName, out IFile ResultFile)
        {
            int nID = GetNextTempID();
            TempFileName = "";

            while (true)
            {
                // Extension is given without the leading dot. With counter value 5 and "txt" the
                // name is "tmp5.txt"; if that exists, the next counter value is tried.
                TempFileName = String.Format("tmp{0}.{1}", nID, Extension);
                if (!TempDir.FileExists(TempFileName))
                {
                    ResultFile = TempDir.CreateFile(TempFileName);
                    return;
                }
                nID = GetNextTempID();
            }
        }

        public static String CreateTempFile(String Extension, IDirectory TempDir)
        {
            IFile ResultFile;
            string TempFileName;

            CreateTempFile(Extension, TempDir, out TempFileName, out ResultFile);
            return TempFileName;
        }

        public static String CreateTempFile(IDirectory TempDir)
        {
            IFile ResultFile;
            string TempFileName;

            // "$$$" is the default extension when the caller gives none.
            CreateTempFile("$$$", TempDir, out TempFileName, out ResultFile);
            return TempFileName;
        }
    }
}
