/*
 * A plain list of CBerechnungsObject with no added members.
 */
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
	public class CBerechnungsObjectArray : List<CBerechnungsObject>
	{
	}
}
