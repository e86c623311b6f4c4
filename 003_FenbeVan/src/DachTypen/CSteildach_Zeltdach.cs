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
/// Pyramid roof. It is the hip roof on a square floor plan, with all four edges as eaves at one
/// pitch.
/// </summary>
public class CSteildach_Zeltdach: CSteildach_Walmdach
	{
	public CSteildach_Zeltdach()
		{
		m_Name="Zeltdach";
		m_PictID="steildach_zeltdach.png";

		SetGrundrissPunkte_Quadrat();
		}

	/// <summary>
	/// Marks the floor plan as square for the base class.
	/// </summary>
	protected override bool IstQuadratischerGrundriss()
		{
		return true;
		}
	}
}
