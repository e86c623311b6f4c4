/*
 * Reduces the number of calculation regions in two separate ways. BereicheZusammenfassen sorts
 * regions by load and folds every later region that KannBereicheZusammenfassen accepts into an
 * earlier one. The merge unites the polygons, appends the dimensions, adds the original names and
 * removes the absorbed region. Merging is allowed when all load parameters match within tolerance.
 * It is also allowed when an optimisation target count is set and the fastening layout for the
 * fastening type matches. ZusammenfassungBereiche shrinks a CZusammenfassungBereichArray to a
 * target count by alternately merging its first two and its last two entries.
 */
using System;
using System.Collections.Generic;

using FenbeVan.BasePolygon;
using ObbeNex;
using ObbeNex.Base;
using DalbeBex.Types;

namespace DalbeBex.Berechnung
{
	public class CBereicheZusammenfassen
	{
		public static void BereicheZusammenfassen(CBaseWindsogDocument pDoc, CBerechnungsObjectBereichArray Bereiche)
		{
			// Sorting is done before the pairwise scan, so each region is compared with entries
			// ordered by Last.
			Bereiche.Sort(CBerechnungsObjectBereich.CompareFct_Bereiche_Last);
			for (int i = 0; i < Bereiche.Count; i++)
			{
				CBerechnungsObjectBereich pBereich = Bereiche[i];
				// j runs downward, so RemoveAt(j) shifts only entries that were already visited.
				for (int j = Bereiche.Count - 1; j > i; j--)
				{
					CBerechnungsObjectBereich pMitBereich = Bereiche[j];
					if (KannBereicheZusammenfassen(pDoc, pBereich, pMitBereich))
					{
						// The absorbing region keeps its own load values; later candidates are
						// compared against those, not against a blend.
						pBereich.GPCPolygon = CClipperPolygon.Clip_Union(pBereich.GPCPolygon, pMitBereich.GPCPolygon);
						pBereich.BemassungArray.AddRange(pMitBereich.BemassungArray);
						Int32 TempIndex;
						foreach (string O in pMitBereich.OriginalNamenBereiche)
						{
							// Names are added to the list in sorted order, and names already
							// present are skipped.
							CListHelper.SortAddIfNotExist(pBereich.OriginalNamenBereiche, O, true, false, out TempIndex);
						}
						Bereiche.RemoveAt(j);
					}
				}
			}
		}
		/// <summary>
		/// Staudruck, SF, WirksameHoehe, cpe, cpi, Last and Auflast must each match within 0.001,
		/// and the roof pitch within 0.01; any mismatch refuses the merge.
		/// </summary>
		static bool KannBereicheZusammenfassen_Last(CBerechnungsObjectBereich pBereich, CBerechnungsObjectBereich pMitBereich)
		{
			if (CCompare.Compare(pBereich.Staudruck, pMitBereich.Staudruck, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.SF, pMitBereich.SF, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.WirksameHoehe, pMitBereich.WirksameHoehe, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.LastUndBeiwerte.cpe, pMitBereich.LastUndBeiwerte.cpe, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.LastUndBeiwerte.cpi, pMitBereich.LastUndBeiwerte.cpi, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.LastUndBeiwerte.Last, pMitBereich.LastUndBeiwerte.Last, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.LastUndBeiwerte.Auflast, pMitBereich.LastUndBeiwerte.Auflast, 0.001) != 0)
			{
				return false;
			}
			if (CCompare.Compare(pBereich.pBerechnungsObjectZugehoerig.DachNeigung, pMitBereich.pBerechnungsObjectZugehoerig.DachNeigung, 0.01) != 0)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Schiefer never merges. Ziegel needs the same clip layout label, Metalldeckung the same
		/// fastener spacing derived from BefestigerJeQM_Soll, and BahnBef an equal fastening
		/// scheme. Any other type refuses the merge.
		/// </summary>
		static bool KannBereicheZusammenfassen_Verlegung(
			CWindsogBerechnung WindsogBerechnung,
			CBerechnungsObjectBereich pBereich, CBerechnungsObjectBereich pMitBereich)
		{
			if (WindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Schiefer)
			{
				return false;
			}
			if (WindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Ziegel)
			{
				CZiegelKlammerVerlegung pZiegelKlammerVerlegung;
				CZiegelKlammerVerlegung pZiegelKlammerVerlegungMit;
				WindsogBerechnung.GetZiegelKlammerVerlegung(pBereich, out pZiegelKlammerVerlegung);
				WindsogBerechnung.GetZiegelKlammerVerlegung(pMitBereich, out pZiegelKlammerVerlegungMit);
				return pZiegelKlammerVerlegung.Bezeichnung == pZiegelKlammerVerlegungMit.Bezeichnung;
			}
			if (WindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Metalldeckung)
			{
				int BefAbstand = WindsogBerechnung.m_Metalldeckung.GetBefAbstand(pBereich.BefestigerJeQM_Soll);
				int BefAbstandMit = WindsogBerechnung.m_Metalldeckung.GetBefAbstand(pMitBereich.BefestigerJeQM_Soll);
				if (BefAbstand == BefAbstandMit)
				{
					return true;
				}
				return false;
			}
			if (WindsogBerechnung.m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.BahnBef)
			{
				CWindsogSteildachBahnBefestigerBefestigungsschema Schema = new CWindsogSteildachBahnBefestigerBefestigungsschema();
				CWindsogSteildachBahnBefestigerBefestigungsschema SchemaMit = new CWindsogSteildachBahnBefestigerBefestigungsschema();
				WindsogBerechnung.GetBefestigungsSchema(pBereich, Schema);
				WindsogBerechnung.GetBefestigungsSchema(pMitBereich, SchemaMit);
				return Schema.IsEqual(SchemaMit);
			}
			return false;
		}
		/// <summary>
		/// Equal loads always allow a merge. Differing loads can still merge on a matching layout,
		/// but only when m_AnzahlBereicheNachOptimierung is above 0.
		/// </summary>
		static public bool KannBereicheZusammenfassen(CBaseWindsogDocument pDoc,
			CBerechnungsObjectBereich pBereich,
			CBerechnungsObjectBereich pMitBereich)
		{
			CWindsogBerechnung WindsogBerechnung = pDoc.GetWindsogBerechnung();
			if (KannBereicheZusammenfassen_Last(pBereich, pMitBereich))
			{
				return true;
			}
			if (WindsogBerechnung.m_AnzahlBereicheNachOptimierung <= 0)
			{
				return false;
			}

			if (KannBereicheZusammenfassen_Verlegung(WindsogBerechnung, pBereich, pMitBereich))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Merges entry 1 into entry 0 and removes entry 1; needs at least two entries.
		/// </summary>
		static void ZusammenfassungBereiche_DieBeidenAmStaerkstenBelasteteBereiche(
			CZusammenfassungBereichArray Zusammenfassung)
		{
			CZusammenfassungBereich BereichDruck = Zusammenfassung[0];
			CZusammenfassungBereich BereichSog = Zusammenfassung[1];
			BereichDruck.AddBereiche(BereichSog);
			Zusammenfassung.RemoveAt(1);
		}
		/// <summary>
		/// Merges the last entry into the one before it and removes the last entry.
		/// </summary>
		static void ZusammenfassungBereiche_DieBeidenAmWenigstenBelasteteBereiche(
			CZusammenfassungBereichArray Zusammenfassung)
		{
			CZusammenfassungBereich BereichDruck = Zusammenfassung[Zusammenfassung.Count - 2];
			CZusammenfassungBereich BereichSog = Zusammenfassung[Zusammenfassung.Count - 1];
			BereichDruck.AddBereiche(BereichSog);
			Zusammenfassung.RemoveAt(Zusammenfassung.Count - 1);
		}
		static void ZusammenfassungBereiche_Alternierend(
			CZusammenfassungBereichArray Zusammenfassung,
			int AnzahlBereicheNachOptimierung)
		{
			int Downsizing = 0;
			// Example with 5 entries and target 2: the first merge joins positions 0 and 1 (4
			// left), the second joins the last two (3 left), and the third joins 0 and 1 again (2
			// left), which stops the loop.
			while (Zusammenfassung.Count > 1 && Zusammenfassung.Count > AnzahlBereicheNachOptimierung)
			{
				Downsizing++;
				if (Downsizing % 2 == 1)
				{
					ZusammenfassungBereiche_DieBeidenAmStaerkstenBelasteteBereiche(Zusammenfassung);
				}
				else
				{
					ZusammenfassungBereiche_DieBeidenAmWenigstenBelasteteBereiche(Zusammenfassung);
				}
			}
		}
		/// <summary>
		/// Leaves the array unchanged when no target is set (0 or less), when it holds one entry or
		/// fewer, or when it already fits the target.
		/// </summary>
		static public void ZusammenfassungBereiche(
			CZusammenfassungBereichArray Zusammenfassung,
			int AnzahlBereicheNachOptimierung)
		{
			if (AnzahlBereicheNachOptimierung <= 0)
			{
				return;
			}
			if (Zusammenfassung.Count <= 1)
			{
				return;
			}
			if (Zusammenfassung.Count <= AnzahlBereicheNachOptimierung)
			{
				return;
			}
			ZusammenfassungBereiche_Alternierend(Zusammenfassung, AnzahlBereicheNachOptimierung);
		}
	}
}
