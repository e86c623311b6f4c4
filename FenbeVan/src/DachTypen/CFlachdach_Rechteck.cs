/*
 * Flat-roof type that starts from the rectangular preset outline of four points.
 */
using FenbeVan.BasePolygon;
using ObbeNex.Base;
using FenbeVan.Assistenten;
using ObbeNex;

namespace FenbeVan.Dachtypen
{
	public class CFlachdach_Rechteck : CBaseFlachdachFlaechenTyp
	{
		public CFlachdach_Rechteck()
			: base("Rechteck", "flachdach_rechteck.png")
		{
			SetGrundrissPunkte_Rechteck();
		}
	}
}
