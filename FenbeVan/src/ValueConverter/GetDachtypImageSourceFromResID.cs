using ObbeNex.ValueConverter;

namespace FenbeVan.ValueConverter
{
    /// <summary>
    /// Roof-type icon: maps m_PictID ("steildach_walmdach.png" ...) to the embedded image
    /// "FenbeVan.Images.&lt;m_PictID&gt;" of this assembly.
    /// </summary>
    public class GetDachtypImageSourceFromResID : BaseGetImageSourceFromName
    {
        public GetDachtypImageSourceFromResID() : base("FenbeVan.Images.")
        {
            m_ResolvingType = GetType();
        }
    }
}
