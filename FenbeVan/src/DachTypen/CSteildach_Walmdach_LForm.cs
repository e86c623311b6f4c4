/*
 * Applies the inherited hip roof to an L-shaped outline, with every edge as an eaves edge carrying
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
