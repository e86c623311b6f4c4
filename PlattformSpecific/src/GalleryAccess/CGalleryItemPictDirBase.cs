/*
 * Common base for pictures and directories in the gallery: it orders items through CompareTo and
 * caches their thumbnail bytes.
 */
using System;
using System.Collections.Generic;

namespace PlattformSpecific.GalleryAccess
{
    public abstract class CGalleryItemPictDirBase : CGalleryItemBase
    {
        private byte[] m_CacheData = null;

        public virtual int CompareTo(CGalleryItemPictDirBase Other)
        {
            // The default order is a culture-sensitive comparison of the short names.
            return GetNameShort().CompareTo(Other.GetNameShort());
        }

        protected virtual byte[] GetThumbnailData()
        {
            return null;
        }

        public byte[] GetThumbnailDataCache()
        {
            // A null result or a swallowed exception leaves the cache empty, so the next call
            // tries again; ResetCache forces the same reload.
            if (m_CacheData == null)
                try
                {
                    m_CacheData = GetThumbnailData();
                }
                catch (Exception)
                {
                }

            return m_CacheData;
        }

        public void ResetCache()
        {
            m_CacheData = null;
        }

        public static CGalleryItemPictDirBaseComparer Comparer = new CGalleryItemPictDirBaseComparer();
    }

    public class CGalleryItemPictDirBaseComparer : IComparer<CGalleryItemPictDirBase>
    {
        public int Compare(CGalleryItemPictDirBase x, CGalleryItemPictDirBase y)
        {
            // The left item's override decides the order, so two items of different types are
            // compared by x's rule.
            return x.CompareTo(y);
        }
    }
}
