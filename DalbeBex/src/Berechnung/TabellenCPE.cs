/*
 * Declares a table row holding a Neigung with its cpe10 and cpe1 values, a list of such rows, and
 * a delegate type for code that fills such a list.
 */
using DalbeBex.Types;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
	public class CTabellenCPEWert
	{
		#region PUBLIC MEMBERS

		public double Neigung;
		public double cpe10;			// für A > 10
		public double cpe1;				// für A <= 1

		public CTabellenCPEWert ()
		{
			Neigung = 0.0;
			cpe10 = 0.0;
			cpe1 = 0.0;
		}

		public CTabellenCPEWert (double _Neigung, double _cpe10, double _cpe1)
		{
			Neigung = _Neigung;
			cpe10 = _cpe10;
			cpe1 = _cpe1;
		}

		#endregion PUBLIC MEMBERS
	}

	public class CTabellenCPEWertArray : List<CTabellenCPEWert>
	{
		#region PUBLIC MEMBERS

		public CTabellenCPEWertArray ()
		{
		}

		/// <summary>
		/// Signature for a routine that fills the passed list in place and returns nothing.
		/// </summary>
		public delegate void T_InitTabellenCPEWertArray (CTabellenCPEWertArray Array);

		#endregion PUBLIC MEMBERS
	}
}
