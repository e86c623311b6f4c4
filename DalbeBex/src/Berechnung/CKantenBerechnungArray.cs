/*
 * A plain list of CKantenBerechnung; CBerechnungsObject keeps one such list per edge position.
 */
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
	public class CKantenBerechnungArray : List<CKantenBerechnung>
	{
	}
}
