/*
 * Mono-pitch verge variant whose only own job is to order the two outer F region names by the
 * heights of the edge ends.
 */
using ObbeNex;

using FenbeVan.BasePolygon;


using static FenbeVan.BasePolygon.CBaseGrafikObject;
using static FenbeVan.BasePolygon.CEdge;

namespace DalbeBex.Berechnung.Eurocode2005
{
	public class CWindsogBerechnungsTyp_PultdachOrtgang : CWindsogBerechnungsTyp_PultdachOrtgang_Base
	{
		public CWindsogBerechnungsTyp_PultdachOrtgang()
			: base("Pultdach", "Ortgang", "PultDachOrtgang") { }

		protected override void GetFNamen(double z1, double z2, out string NameF1, out string NameF2)
		{
			// The higher first end (z1 > z2) takes the high F name first; equal heights fall to
			// the else branch and put the low name first.
			if (z1 > z2)
			{
				NameF1 = PultdachNameFhoch;
				NameF2 = PultdachNameFtief;
			}
			else
			{
				NameF1 = PultdachNameFtief;
				NameF2 = PultdachNameFhoch;
			}
		}
	}
}
