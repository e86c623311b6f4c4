/*
 * Computes the dynamic pressure for a terrain category from a height z and a reference value qRef
 * using a piecewise power formula. At or below zMin the result is qRef × qRefMinFaktor. Above
 * zMin2 the second factor and exponent apply, and between the two the first ones do, each as
 * factor × qRef × (z / 10)^exponent. OhneQRefz replaces qRef with 1. The array preset fills three
 * categories and keeps direct references to each.
 */
using System;
using DalbeBex.Types;
using DalbeBex.Base;

namespace DalbeBex.Berechnung
{
	public class CGelaendekategorieDaten
	{
		/// <summary>
		/// Used only to derive the Bezeichnung text.
		/// </summary>
		T_WindsogSteildachGelaendekategorieDatenTyp m_Typ;
		string Bezeichnung
		{
			get { return CGelaendekategorieItem.GetAsText(m_Typ); }
		}

		public bool OhneQRefz;

		public double zMin;
		public double qRefMinFaktor;
		public double qRefFormelFaktor;
		public double qRefFormelExponent;

		public double zMin2;
		public double qRefFormelFaktor2;
		public double qRefFormelExponent2;

		public CGelaendekategorieDaten(T_WindsogSteildachGelaendekategorieDatenTyp _Typ)
		{
			m_Typ = _Typ;

			OhneQRefz = false;

			zMin = 0;
			qRefMinFaktor = 0;
			qRefFormelFaktor = 0;
			qRefFormelExponent = 0;

			// With zMin2 at 1000000, the upper formula applies only when a category sets a lower
			// zMin2.
			zMin2=1000000;
			qRefFormelFaktor2=5;
			qRefFormelExponent2=5;
		}
		/// <summary>
		/// Example for Binnenland with qRef 0.5: z = 5 lies at or below 7 and gives 0.5 × 1.5 =
		/// 0.75. z = 20 gives 1.7 × 0.5 × 2^0.37 ≈ 1.10.
		/// </summary>
		public double GetStaudruck(double z, double qRef)
		{
			if (OhneQRefz)
			{
				qRef = 1;
			}
			if (z <= zMin)
			{
				return qRef * qRefMinFaktor;
			}
			if (z > zMin2)
			{
				return qRefFormelFaktor2 * qRef * Math.Pow(z / 10, qRefFormelExponent2);
			}
			return qRefFormelFaktor * qRef * Math.Pow(z / 10, qRefFormelExponent);
		}
	}
	public class CGelaendekategorieDatenArray : System.Collections.Generic.List<CGelaendekategorieDaten>
	{
		public CGelaendekategorieDaten Binnenland;
		public CGelaendekategorieDaten Kuestennah;
		public CGelaendekategorieDaten Nordsee;

		public CGelaendekategorieDatenArray()
		{
			CGelaendekategorieDaten pItem;
			this.Add(pItem = Binnenland = new CGelaendekategorieDaten(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland));
			pItem.zMin = 7;
			pItem.qRefMinFaktor = 1.5;
			pItem.qRefFormelFaktor = 1.7;
			pItem.qRefFormelExponent = 0.37;
			pItem.zMin2 = 50;
			pItem.qRefFormelFaktor2 = 2.1;
			pItem.qRefFormelExponent2 = 0.24;

			this.Add(pItem = Kuestennah = new CGelaendekategorieDaten(T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah));
			pItem.zMin = 4;
			pItem.qRefMinFaktor = 1.8;
			pItem.qRefFormelFaktor = 2.3;
			pItem.qRefFormelExponent = 0.27;
			pItem.zMin2 = 50;
			pItem.qRefFormelFaktor2 = 2.6;
			pItem.qRefFormelExponent2 = 0.19;

			this.Add(pItem = Nordsee = new CGelaendekategorieDaten(T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee));
			// Nordsee keeps the constructor's zMin2, so for its values the result does not depend
			// on qRef and the upper formula does not come into play below 1000000.
			pItem.OhneQRefz=true;
			pItem.zMin = 2;
			pItem.qRefMinFaktor = 1.1;
			pItem.qRefFormelFaktor = 1.5;
			pItem.qRefFormelExponent = 0.19;
		}
	}
}
