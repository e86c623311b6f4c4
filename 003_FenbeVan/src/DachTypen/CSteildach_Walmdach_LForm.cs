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
/// Hip roof on an L-shaped floor plan. All edges are eaves, as in the base.
/// </summary>
internal class CSteildach_Walmdach_LForm: CSteildach_Walmdach
	{
	public CSteildach_Walmdach_LForm()
		{
		SetGrundrissPunkte_LForm();
		m_Name+=" L-Form";
		m_PictID="steildach_walmdach_lform.png";
		}
	}
}
