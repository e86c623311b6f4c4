/*
 * Applies the inherited hip roof to a Z-shaped outline, with every edge as an eaves edge carrying
 * slope 1.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Walmdach_ZForm: CSteildach_Walmdach
	{
	public CSteildach_Walmdach_ZForm()
		{
		SetGrundrissPunkte_ZForm();
		m_Name+=" Z-Form";
		m_PictID="steildach_walmdach_zform.png";
		}
	}
}
