/*
 * Applies the inherited hip roof to a T-shaped outline, with every edge as an eaves edge carrying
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
internal class CSteildach_Walmdach_TForm: CSteildach_Walmdach
	{
	public CSteildach_Walmdach_TForm()
		{
		SetGrundrissPunkte_TForm();
		m_Name+=" T-Form";
		m_PictID="steildach_walmdach_tform.png";
		}
	}
}
