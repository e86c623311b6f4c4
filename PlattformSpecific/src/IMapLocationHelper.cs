/*
 * Declares platform builders of map location and navigation URIs, from either an address helper or
 * a latitude/longitude helper, plus opening a maps URI.
 */
namespace PlattformSpecific
{
    public interface IMapLocationHelper
    {
        string GetLocationUri(CMapLocationHelperPlattform_Adress Helper);
        string GetNavigationUri(CMapLocationHelperPlattform_Adress Helper);
        string GetLocationUri(CMapLocationHelperPlattform_LatLon Helper);
        string OpenMapsUri(string MapsUri);
    }
}
