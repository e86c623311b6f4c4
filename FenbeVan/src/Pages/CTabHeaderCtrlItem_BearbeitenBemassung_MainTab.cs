/*
 * Properties tab for a CBemassung: behaves as the base main tab and also keeps the object in
 * m_Bemassung with its own type.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using FenbeVan.BasePolygon;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    public class CTabHeaderCtrlItem_BearbeitenBemassung_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab
    {
        CBemassung m_Bemassung;

        public CTabHeaderCtrlItem_BearbeitenBemassung_MainTab(ObbeNex.Pages.CTabbedDialogBaseView _Parent, CBemassung _Bemassung, CPolygonSet _PolygonSet)
            : base(_Parent, _Bemassung, _PolygonSet)
        {
            m_Bemassung = _Bemassung;
        }
    }

}
