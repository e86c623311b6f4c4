/*
 * Gallery item backed directly by a local file: its full path serves as the name, its file name as
 * the short name and its last write time as the date.
 */
using System;
using System.Collections.Generic;
using Acr.IO;
using ObbeNex.Base;
using PlattformSpecific.GalleryAccess;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace ObbeNex.GalleryAccess
{ 
    public class CGalleryPictureItem_DirectFile : CGalleryPictureItemBase
    {
        IFile m_File;
        string m_KurzName;
        public CGalleryPictureItem_DirectFile(IFile _File)
        {
            m_File = _File;
            m_Name = m_File.FullName;
            m_KurzName = m_File.Name;
            m_Date = m_File.LastWriteTime;
        }

        public override string GetNameShort()
        {
            return m_KurzName;
        }
        /// <summary>
        /// Only the stored short name changes; the file itself is not renamed.
        /// </summary>
        public override void SetNewNameShort(string NewShortName)
        {
            m_KurzName = NewShortName;
        }

        public override bool WriteTo(System.IO.Stream outstream)
        {
            try
            {
                using (var stream = m_File.OpenRead())
                {
                    stream.CopyTo(outstream);
                }
            }
            catch(Exception)
            {
                // Nichts
            }
            return false;
        }
        /// <summary>
        /// The thumbnail is the whole file read into memory unchanged, not a scaled image. Any read
        /// error yields null.
        /// </summary>
        protected override byte[] GetThumbnailData()
        {
            try
            {
                using (var stream = m_File.OpenRead())
                {
                    using (var outstream = new System.IO.MemoryStream ())
                    {
                        stream.CopyTo(outstream);
                        return outstream.ToArray(); // unveraendert lassen
                    }
                }
            }
            catch(Exception)
            {
                // Nichts
            }
            return null;
        }

        /// <summary>
        /// The file is already on local storage, so its full path is returned, and the result is
        /// true for every item.
        /// </summary>
        public override bool IsAlreadyLokalFile(out string FullName)
        {
            FullName = m_File.FullName;
            return true; 
        }
    }
}
