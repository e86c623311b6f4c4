/*
 * Static access point for the platform gallery implementation set by Init. BuildGallery reports a
 * missing implementation, an absent gallery or an exception as an error item on the parent
 * directory instead of throwing.
 */
using System;

namespace PlattformSpecific.GalleryAccess
{
    public static class CGalleryAccess
    {
        static IGalleryAccess m_Impl = null;

        public static void Init(IGalleryAccess Impl)
        {
            m_Impl = Impl;
        }

        public static void BuildGallery(CGalleryDirectoryItemBase Parent)
        {
            if (m_Impl == null)
            {
                Parent.Set(new CGalleryErrorItem("Schnittstelle nicht implementiert"));
            }
            else if (!HasGallery())
            {
                Parent.Set(new CGalleryErrorItem("keine Foto-Gallerie gefunden"));
            }
            else
                try 
                {
                    // Any exception from the implementation is caught and stored as the parent's
                    // error item, with its message and stack trace.
                    m_Impl.BuildGallery(Parent);
                }
                catch (Exception e)
                {
                    Parent.Set(new CGalleryErrorItem(e));
                }
        }

        public static bool HasGallery()
        {
            if (m_Impl == null)
                return false;
            return m_Impl.HasGallery();
        }
    }
}
