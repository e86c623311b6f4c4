/*
 * Turns the hip roof into the Zeltdach by setting square outline points and reporting a square
 * outline through IstQuadratischerGrundriss. Slopes and overhangs stay those of the Walmdach.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
public class CSteildach_Zeltdach: CSteildach_Walmdach
	{
	public CSteildach_Zeltdach()
		{
		m_Name="Zeltdach";
		m_PictID="steildach_zeltdach.png";

		SetGrundrissPunkte_Quadrat();
		}

	protected override bool IstQuadratischerGrundriss()
		{
		return true;
		}
	}
}
