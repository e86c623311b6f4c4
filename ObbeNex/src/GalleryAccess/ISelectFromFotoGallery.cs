/*
 * Receives one relative path for an item picked from the photo gallery.
 */
using ObbeNex.Base;

namespace ObbeNex.GalleryAccess
{
    public interface ISelectFromFotoGallery
    {
        void AddFromFotoGallery(CRelPath RelPath);
    }
}
