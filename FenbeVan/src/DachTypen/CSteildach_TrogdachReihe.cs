/*
 * Applies the Trogdach type to the gable roof row layout. As GetValueWahl already returns null in
 * the row base, the practical effect is the negated eaves slope.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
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
