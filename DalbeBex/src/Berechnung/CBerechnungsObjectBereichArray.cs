using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
	public class CBerechnungsObjectBereichArray : List<CBerechnungsObjectBereich>
	{
		/// <summary>
		/// Returns the first region whose BemassungArray contains the given dimension, or null when
		/// none does.
		/// </summary>
		public CBerechnungsObjectBereich GetBereichZuBemassung(CWindsogSteildachBemassung pWindsogSteildachBemassung)
		{
			foreach (CBerechnungsObjectBereich pBereich in this)
			{
				if (pBereich.BemassungArray.IndexOf(pWindsogSteildachBemassung) >= 0)
				{
					return pBereich;
				}
			}
			return null;
		}
	}
}
