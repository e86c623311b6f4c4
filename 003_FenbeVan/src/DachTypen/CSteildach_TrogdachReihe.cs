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
/// Trough roof row. It keeps the row floor plan of the base and only switches the type, which
/// negates the pitch.
/// </summary>
public class CSteildach_TrogdachReihe: CSteildach_SatteldachReihe
	{
	public CSteildach_TrogdachReihe():
		base()
		{
		m_Name="Trogdach-Reihe";
		m_PictID="steildach_trogdach_reihe.png";

		SatteldachTyp=T_SatteldachTyp.Trogdach;
		}
	}
}
