/*
 * A gallery entry that only shows text: either a given message, or an exception's message followed
 * by its stack trace.
 */
using System;

namespace PlattformSpecific.GalleryAccess
{
    public class CGalleryErrorItem : CGalleryItemBase
    {
        public CGalleryErrorItem(String _Text)
        {
            m_Name = _Text;
        }

        public CGalleryErrorItem(Exception e)
        {
            m_Name = e.Message + "\n" + e.StackTrace;
        }
    }
}
