/*
 * Provides one shared converter that colors selected gallery entries with m_MFBlau and all others
 * with m_ColorForeground.
 */
using ObbeNex.Base;
using Xamarin.Forms;
namespace ObbeNex.GalleryAccess
{
    public class SelectedTextColorProperty
    {
        static public ColorFromSelectedProperty m_Current = new ColorFromSelectedProperty(MFColors.m_MFBlau, MFColors.m_ColorForeground);
    }

} // namespace ObbeNex.GalleryAccess
