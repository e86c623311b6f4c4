/*
 * Switches the gable roof to the Trogdach type. InitGrundrissPolygon then negates the slope on
 * every eaves edge, and GetValueWahl returns no overhang entries.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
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
