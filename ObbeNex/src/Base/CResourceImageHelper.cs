/*
 * Turns embedded image resources into files so they can be used as file image sources. The first
 * request for a name copies the resource stream to a file of that name under AppData/TempImgIcons
 * and caches its full path. Later requests return the cached path, and a lock serialises both the
 * lookup and the file creation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;
using Acr.IO;

namespace ObbeNex.Base
{
    public static class CResourceImageHelper
    {
        private static Object lockObject = new Object();

        private static Dictionary<string, string> m_Filenames = new Dictionary<string, string>();

        public static FileImageSource GetAsFileImageResource(String strResIcon)
        {
            if (string.IsNullOrEmpty(strResIcon))
            {
                return null;
            }
            // Creation happens inside the lock, so two threads asking for the same name produce
            // only one file.
            lock (lockObject)
            {
                String strFilename;
                if (!m_Filenames.TryGetValue(strResIcon, out strFilename))
                {
                    strFilename = CreateFileFromImageResource(strResIcon);

                    // A missing resource gives null and is not cached, so it is looked up again on
                    // the next request.
                    if (!string.IsNullOrEmpty(strFilename))
                    {
                        m_Filenames.Add(strResIcon, strFilename);
                    }
                }
                // The returned path string is converted implicitly to a FileImageSource.
                return strFilename;
            }
        }

        /// <summary>
        /// Empty class, used only to reach this assembly through its type.
        /// </summary>
        private class CTypeHelper
        {
        }

        private static string CreateFileFromImageResource(string strResIcon)
        {
            CTypeHelper arbitraryTypeInYourAssembly = new CTypeHelper();
            Assembly assembly = arbitraryTypeInYourAssembly.GetType().GetTypeInfo().Assembly;
            assembly.GetManifestResourceNames();

            // Resource names are "ObbeNex.Images." plus the given name, which also becomes the
            // file name under AppData/TempImgIcons.
            using (var stream = assembly.GetManifestResourceStream("ObbeNex.Images." + strResIcon))
            {
                if (stream == null)
                {
                    return null;
                }
                IFile nfile = FileSystem.Current.AppData.CreateSubdirectory("TempImgIcons").CreateFile(strResIcon);
                using (var outputStream = nfile.OpenWrite())
                {
                    stream.CopyTo(outputStream);
                    stream.Flush();
                    return nfile.FullName;
                }
            }
        }
    }
}
