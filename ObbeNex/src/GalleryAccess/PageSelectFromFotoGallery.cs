/*
 * Gallery selection page titled "Galerie" whose tree CGalleryAccess.BuildGallery fills from the
 * device photo gallery during the blocking load step.
 */
using PlattformSpecific.GalleryAccess;
using Xamarin.Forms;

namespace ObbeNex.GalleryAccess
{
    public class PageSelectFromFotoGallery : PageSelectFromFotoGalleryBase
    {
        public PageSelectFromFotoGallery(ISelectFromFotoGallery _SelectFromFotoGallery) : base(_SelectFromFotoGallery, "Galerie")
        {
        }
        protected override void BuildGallery_CanBlock()
        {
            CGalleryAccess.BuildGallery(m_MainItem);
        }
    }
}
