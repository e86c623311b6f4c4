/*
 * Removes overlaps between calculation areas: each area's polygon is subtracted from the areas
 * sorted after it.
 */
using System;

using ObbeNex;
using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
    public class CSchneideBereich
    {
		public static void SchneideBereich(CBerechnungsObjectBereich pBereich, CBerechnungsObjectBereich pMitBereich)
		{
			pMitBereich.GPCPolygon = CClipperPolygon.Clip_Diff(pMitBereich.GPCPolygon, pBereich.GPCPolygon);
		}

		/// <summary>
		/// Walks j downward so RemoveAt(j) shifts no index still to visit. An area left with 0.001
		/// or less passes its original names to area i.
		/// </summary>
		public static void SchneideBereicheMiteinander(CBerechnungsObjectBereichArray Bereiche)
		{
			Bereiche.Sort(CBerechnungsObjectBereich.CompareFct_Bereiche_LastWindsog);
			for (int i = 0; i < Bereiche.Count; i++)
			{
				for (int j = Bereiche.Count - 1; j > i; j--)
				{
					CBerechnungsObjectBereich M = Bereiche[j];

					SchneideBereich(Bereiche[i], M);

					if (M.GetFlaeche_GPCPolygon() <= 0.001)
					{
						int Dummy;
						foreach (string NamenBereich in M.OriginalNamenBereiche)
						{
							CListHelper.SortAddIfNotExist(Bereiche[i].OriginalNamenBereiche, NamenBereich, true, false, out Dummy);
						}
						Bereiche.RemoveAt(j);
					}
				}
			}
		}
	}
}
