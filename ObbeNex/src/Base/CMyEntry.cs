/*
 * Entry that exposes the current foreground colour MFColors.m_ColorForeground as its bottom-line
 * colour, read anew on each access.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

using ObbeNex.XMLHelper;

namespace ObbeNex.Base
{
    public class CMyEntry : Entry
    {
        public Color m_Android_BottomLineColor { get { return MFColors.m_ColorForeground; } }
    }
}
