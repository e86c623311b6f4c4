/*
 * Merges calculation areas into combined ones. Each combined area keeps a new
 * CBerechnungsObjectBereich that holds the loads of its first member, a running total area, and
 * the list of all merged members. Merging adds each member's weighted area and sorts in its
 * original area names. The array finds which combined area already holds a given area.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CZusammenfassungBereich
    {
        public double Gesamtflaeche;
        public CBerechnungsObjectBereich Bereich; //die zusammengefasste Fläche
        public CBerechnungsObjectBereichArray AlleBereiche = new CBerechnungsObjectBereichArray();

        /// <summary>
        /// The first area's values are copied into a new object, while the original is kept in
        /// AlleBereiche. Later merges do not change the copied loads.
        /// </summary>
        public CZusammenfassungBereich(CBerechnungsObjectBereich pBereich)
        {
            Bereich = new CBerechnungsObjectBereich(pBereich.Name, pBereich.pKantenBerechnung);
            this.Gesamtflaeche = GetBereichFlaeche(pBereich);
            Bereich.LastUndBeiwerte.CopyFrom(pBereich.LastUndBeiwerte);
            Bereich.WirksameHoehe = pBereich.WirksameHoehe;
            Bereich.SF = pBereich.SF;
            Bereich.ceq = pBereich.ceq;
            Bereich.Staudruck = pBereich.Staudruck;
            AlleBereiche.Add(pBereich);
        }

        /// <summary>
        /// The polygon area is multiplied by the number of roof faces of the linked object. For
        /// example, 12.5 with 4 faces gives 50. Without a linked object the plain area is used.
        /// </summary>
        public static double GetBereichFlaeche(CBerechnungsObjectBereich pBereich)
        {
            double f = pBereich.GetFlaeche_GPCPolygon();
            if (pBereich.pBerechnungsObjectZugehoerig != null)
                f = f * pBereich.pBerechnungsObjectZugehoerig.AnzahlDachflaechen;
            return f;
        }


        /// <summary>
        /// Takes each member of pOther one by one, so the total area and names grow as if each had
        /// been added directly. pOther itself is left unchanged.
        /// </summary>
        public void AddBereiche(CZusammenfassungBereich pOther)
        {
            foreach (CBerechnungsObjectBereich tef_Bereich in pOther.AlleBereiche)
            {
                AddBereich(tef_Bereich);
            }
        }

        public void AddBereich(CBerechnungsObjectBereich pBereich)
        {
            this.Gesamtflaeche += GetBereichFlaeche(pBereich);
            AlleBereiche.Add(pBereich);
            int ix;
            foreach (string OriginalNamenBereiche in pBereich.OriginalNamenBereiche)
            {
                // Original names go into the combined area's list sorted and without duplicates.
                // The index returned through ix is not used.
                CListHelper.SortAddIfNotExist(this.Bereich.OriginalNamenBereiche, OriginalNamenBereiche, true, false, out ix);
            }
        }
    };
    public class CZusammenfassungBereichArray : List<CZusammenfassungBereich>
    {
        /// <summary>
        /// Matches by list membership and returns the first combined area that contains this area,
        /// or null.
        /// </summary>
        public CZusammenfassungBereich FindeZusammenfassungBereich(CBerechnungsObjectBereich Bereich)
        {
            foreach (CZusammenfassungBereich AlleBereiche in this)
            {
                if (AlleBereiche.AlleBereiche.Contains(Bereich))
                    return AlleBereiche;
            }
            return null;
        }
    };
}
