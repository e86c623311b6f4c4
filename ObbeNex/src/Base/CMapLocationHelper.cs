/*
 * Address-based map helper that hands URI building and opening to the platform's
 * IMapLocationHelper from CPlattformSpecific.Current. When no helper is registered, both URIs come
 * back empty and opening does nothing.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using PlattformSpecific;
using PlattformSpecific.NotificationImpl;



namespace ObbeNex.Base
{
    public class CMapLocationHelper : CMapLocationHelperPlattform_Adress
    {

        public CMapLocationHelper(string _Strasse, string _Plz, string _Ort, string _Land) : base(_Strasse, _Plz, _Ort, _Land)
        {}

        public string GetLocationUri()
        {
            IMapLocationHelper helper = CPlattformSpecific.Current.m_MapLocationHelper;
            return helper == null ? "" : helper.GetLocationUri(this);
        }
        public string GetNavigationUri()
        {
            IMapLocationHelper helper = CPlattformSpecific.Current.m_MapLocationHelper;
            return helper == null ? "" : helper.GetNavigationUri(this);
        }

        public static void OpenMapsUri(string strGeoUri)
        {
            IMapLocationHelper helper = CPlattformSpecific.Current.m_MapLocationHelper;
            if(helper == null)
                return;

            // A non-blank return value is treated as error text and shown as a medium-length
            // toast.
            string strError = helper.OpenMapsUri(strGeoUri);
            if(!string.IsNullOrWhiteSpace(strError))
                CNotificator.DoShowToast(strError, ToastNotificatorDuration.Medium);
        }
    }


}
