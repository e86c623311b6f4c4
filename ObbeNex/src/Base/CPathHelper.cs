/*
 * Normalises directory strings to the platform's separator and adds or removes a trailing
 * separator, with string and StringBuilder overloads that behave the same. Android and iOS use '/'
 * and every other platform uses '\\'. The other character is treated as a foreign separator and
 * replaced. Two helpers list the files or subdirectories of an Acr.IO folder by blocking on the
 * async call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Acr.IO;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public static class CPathHelper
    {
        public static char m_DirectoryTrenner
        {
            get
            {
                if ((Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android) || (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS))
                {
                    return '/';
                }
                return '\\';
            }
        }

        public static char m_OtherTrenner
        {
            get
            {
                if ((Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android) || (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS))
                {
                    return '\\';
                }
                return '/';
            }
        }

        /// <summary>
        /// Example on Android: "a\\b\\c" becomes "a/b/c".
        /// </summary>
        public static void NormiereDir(ref string Dir)
        {
            Dir = Dir.Replace(m_OtherTrenner, m_DirectoryTrenner);
        }

        public static void NormiereDir(StringBuilder Dir)
        {
            Dir.Replace(CPathHelper.m_OtherTrenner, CPathHelper.m_DirectoryTrenner);
        }

        /// <summary>
        /// Normalises first, then appends a separator only if one is missing; an empty string stays
        /// empty. On Android, "docs\\img" becomes "docs/img/".
        /// </summary>
        public static void AnhaengenDirEnde(ref string Dir)
        {
            NormiereDir(ref Dir);
            if ((Dir.Length > 0) && (Dir[Dir.Length - 1] != m_DirectoryTrenner))
            {
                Dir += m_DirectoryTrenner;
            }
        }

        public static void AnhaengenDirEnde(StringBuilder Dir)
        {
            NormiereDir(Dir);
            if ((Dir.Length > 0) && (Dir[Dir.Length - 1] != m_DirectoryTrenner))
            {
                Dir.Append(m_DirectoryTrenner);
            }
        }

        /// <summary>
        /// Removes at most one trailing separator, so "a//" becomes "a/".
        /// </summary>
        public static void EntferneDirEnde(ref string Dir)
        {
            NormiereDir(ref Dir);
            if ((Dir.Length > 0) && (Dir[Dir.Length - 1] == m_DirectoryTrenner))
            {
                Dir = Dir.Remove(Dir.Length - 1);
            }
        }
        
        public static void EntferneDirEnde(StringBuilder Dir)
        {
            NormiereDir(Dir);
            if ((Dir.Length > 0) && (Dir[Dir.Length - 1] == m_DirectoryTrenner))
            {
                Dir.Remove(Dir.Length - 1, 1);
            }
        }

        /// <summary>
        /// Waits synchronously for GetFilesAsync. Any failure, including an AggregateException from
        /// Wait, yields an empty list instead of an exception.
        /// </summary>
        public static IEnumerable<IFile> GetFilesNow(IDirectory folder)
        {
            try
            {
                Task<IEnumerable<IFile>> loadFilesTask = folder.GetFilesAsync();
                loadFilesTask.Wait();
                return loadFilesTask.Result; // Liste von Infos
            }
            catch (Exception ex)
            {
                string sDummy = ex.Message;
            }
            return new List<IFile>();
        }

        /// <summary>
        /// Same blocking pattern as GetFilesNow, returning an empty list on any failure.
        /// </summary>
        public static IEnumerable<IDirectory> GetDirectoriesNow(IDirectory folder)
        {
            try
            {
                Task<IEnumerable<IDirectory>> loadFilesTask = folder.GetDirectoriesAsync();
                loadFilesTask.Wait();
                return loadFilesTask.Result; // Liste von Infos
            }
            catch (Exception ex)
            {
                string sDummy = ex.Message;
            }
            return new List<IDirectory>();
        }
    }
}
