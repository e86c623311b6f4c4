using ObbeNex.Base;
using ObbeNex.Darstellung.SkiaSharp;
using ObbeNex.Darstellung;
using ObbeNex;
using ELSANIAPlattformSpecific;
using ELSANIARoofPlattformSpecific.CallByGraphic;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using FenbeVan.Darstellung.MFXQP;
using FenbeVan.Darstellung.SKPaths;
using FenbeVan.Django;
using FenbeVan.Eingabe;
using FenbeVan.Utils;
using FenbeVan.Verwaltung;
using FenbeVan.Zeichnung.SKCanvasWrapper;
using SkiaSharp;
using static FenbeVan.BasePolygon.CPolygon;
using static FenbeVan.Darstellung.CPolygonDarstellung;
using static FenbeVan.Darstellung.MFXQP.CPolygonBezugsobjektPfad;
using static FenbeVan.Zeichnung.SKCanvasWrapper.CSKCanvasAbsolut;

namespace FenbeVan.DachTypen
{
/// <summary>
/// Terraced-house variant of the mansard roof. The constructor runs after the base constructor, so
/// m_Name and m_PictID already hold the base values and are only prefixed or rewritten here.
/// </summary>
internal class CSteildach_Reihenhausabschnitt_Mansarddach: CSteildach_Mansarddach
    {
    public CSteildach_Reihenhausabschnitt_Mansarddach()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        // Replace only has an effect if the base picture id contains "steildach_"; otherwise the
        // base picture is kept unchanged.
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
