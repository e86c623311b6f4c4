/*
 * Declares the callback for a tapped gallery item, including its sub-index.
 */
namespace PlattformSpecific.GalleryAccess
{
    public interface IGalleryView
    {
        void OnTapItem(object Item, int SubIndex);
    }
}
