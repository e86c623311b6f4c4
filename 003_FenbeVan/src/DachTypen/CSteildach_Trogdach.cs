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
/// Trough roof. It is the gable roof with the pitch negated in InitGrundrissPolygon, and overhang
/// inputs are not offered.
/// </summary>
public class CSteildach_Trogdach: CSteildach_Satteldach
	{
	public CSteildach_Trogdach()
		{
		m_Name="Trogdach";
		m_PictID="steildach_trogdach.png";

		SatteldachTyp=T_SatteldachTyp.Trogdach;
		}
	}
}
