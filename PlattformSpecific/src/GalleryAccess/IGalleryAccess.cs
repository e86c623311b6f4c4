/*
 * Declares platform access to a gallery, which is built beneath a given parent item.
 */
namespace PlattformSpecific.GalleryAccess
{
    public interface IGalleryAccess
    {
        bool HasGallery();
        void BuildGallery(CGalleryDirectoryItemBase Parent);
    }
}
