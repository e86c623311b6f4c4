/*
 * Stores the hatch style and colour a region uses in the document, by default solid white; the
 * array is a plain list of these.
 */
using ObbeNex.Base;

namespace DalbeBex.Berechnung
{
	public class CBereichfaerbung
	{
		public T_HatchStyle HatchStyle_Dokument = T_HatchStyle.Solid;
		public Xamarin.Forms.Color ColorBereich_Dokument = Xamarin.Forms.Color.FromRgb(255, 255, 255);

		public CBereichfaerbung()
		{

		}
		public CBereichfaerbung(T_HatchStyle _HatchStyle_Dokument, Xamarin.Forms.Color _ColorBereich_Dokument)
		{
			HatchStyle_Dokument = _HatchStyle_Dokument;
			ColorBereich_Dokument = _ColorBereich_Dokument;
		}
	}

	public class CBereichfaerbungArray:System.Collections.Generic.List<CBereichfaerbung>
	{

	}
}
