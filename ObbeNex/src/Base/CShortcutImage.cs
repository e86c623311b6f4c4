/*
 * Square icon button sized to CCommon.DefaultIconSize, whose image is set from a resource name
 * through a converter shared by all instances.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CShortcutImage : MFImageButton
    {
        string LastImageRes = "";
        public CShortcutImage()
        {
            HeightRequest = CCommon.DefaultIconSize;
            WidthRequest = CCommon.DefaultIconSize;
            Aspect = Aspect.AspectFit;
        }

        public static ValueConverter.GetImageSourceFromName Converter = new ValueConverter.GetImageSourceFromName();

        public void SetShortcutImage(string _ImgRes)
        {
            // Passing the same name as last time skips the conversion and keeps the current
            // Source.
            if (LastImageRes.Equals(_ImgRes))
            {
                return;
            }
            LastImageRes = _ImgRes;
            Source = Converter.GetImageSource(_ImgRes);
        }

        /// <summary>
        /// Zoom factors compound: zooming by 2 twice makes each side four times the default size.
        /// </summary>
        public void Zoom(double Faktor)
        {
            HeightRequest *= Faktor;
            WidthRequest *= Faktor;
        }
    }
}
