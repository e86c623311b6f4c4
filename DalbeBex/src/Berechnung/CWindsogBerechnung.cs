/*
 * Computes wind loads and fastener needs for the regions of a roof calculation object. Every
 * setting is read live from the shared document's m_BaseWindsogDaten through the properties below,
 * so document changes between calls take effect at once. Berechne is the entry point: it clears
 * the object's regions, passes this instance to each edge calculation's AnlegenBereiche, then runs
 * the cpe, cpi, load and fastener steps for every region in BereichArray, in that order. Several
 * results are first built as formula strings and then evaluated with CCommon.strtodFormel, so the
 * displayed text and the number come from one source.
 */
using DalbeBex.Stammdaten;
using DalbeBex.Types;
using System;
using ObbeNex;
using FenbeVan.BasePolygon;
using DalbeBex.Controls;
using ObbeNex.Base;

namespace DalbeBex.Berechnung
{
    /// <summary>
    /// Results are written into the CBerechnungsObjectBereich and schema objects passed in; the
    /// only own state is m_MinBefJeQM and the terrain data table, besides the document reference.
    /// </summary>
    public class CWindsogBerechnung
    {
        /// <summary>
        /// Every property below dereferences this document on each access, so it must be set and
        /// non-null before any calculation; it is public and may be swapped after construction.
        /// </summary>
        public CBaseWindsogDocument pWindsogSteildachDoc;

        #region Properties im Zusammenhang mit CBaseWindsogDocument.m_BaseWindsogDaten
        /// <summary>
        /// No value is cached: each getter reads pWindsogSteildachDoc.m_BaseWindsogDaten again, so
        /// a null document or null data object throws on first use.
        /// </summary>
        public T_WindsogSteildachLastEinzugsflaeche m_LasteinzugArt { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_LasteinzugArt; }
        public double m_LasteinzugManuell { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_LasteinzugManuell; }
        public T_WindsogSteildach_Windsognorm m_Steildach_Windsognorm { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Steildach_Windsognorm; }
        public T_WindsogSteildachBefestigungsArt m_BefestigungsArt { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_BefestigungsArt; }

        /// <summary>
        /// These unwrap m_Value of the document's item holders; which of them matters depends on
        /// m_BefestigungsArt, and the others may hold values that no calculation step reads.
        /// </summary>
        public CWindsogSteildachZiegel m_ZiegelKlammer { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_ZiegelKlammer.m_Value; }
        public CWindsogSteildachMetalldeckung m_Metalldeckung { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Metalldeckung.m_Value; }
        public CWindsogSteildachBahnUndBefestiger m_BahnBef { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_BahnBef.m_Value; }
        public CWindsogSteildachBahnVerklebung m_BahnKleber { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_BahnKleber.m_Value; }
        public CWindsogAuflastItem m_AuflastItem { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Auflast.m_Value; }

        public T_WindsogSteildachTragdeckeArt m_Tragdecke { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Tragdecke; }
        /// <summary>
        /// The methods below treat values of zero or less as unset and use 250 instead, on
        /// Trapezblech decks only.
        /// </summary>
        public int m_ObergurtAbstand { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Obergurtabstand; }

        public T_WindsogSteildachGebaeudeOffenTyp m_OffenArt { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_OffenArt; }
        public double m_GebaeudeoeffnungGesamt { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_GebaeudeoeffnungGesamt; }
        public double m_GebaeudeoeffnungLuv { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_GebaeudeoeffnungLuv; }
        public T_WindsogSteildachDominanteSeiteInnendruck m_DominanteSeiteInnendruck { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_DominanteSeiteInnendruck; }
        public T_WindsogSteildachDeckunterlageTyp m_DeckunterlageTyp { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_DeckunterlageTyp; }

        /// <summary>
        /// Used by GetQRef, which scales the zone value only when this exceeds 800.
        /// </summary>
        public int m_HoeheNN { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_HoeheNN; }
        public T_WindsogSteildachWindzone m_Windzone { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Windzone; }
        public T_WindsogSteildachGelaendekategorieDatenTyp m_Gelaendekategorie { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_Gelaendekategorie; }
        public int m_AnzahlBereicheNachOptimierung { get => pWindsogSteildachDoc.m_BaseWindsogDaten.m_AnzahlBereicheNachOptimierung; }
        #endregion

        /// <summary>
        /// Lower bound for the per-m² count used in spacing calculations; with the default 2, a
        /// required 1.3 per m² is laid out as if 2 per m² were needed.
        /// </summary>
        public double m_MinBefJeQM = 2;
        /// <summary>
        /// One table per calculator instance; GetGelaendekategorieDaten returns its members, so all
        /// regions share these objects.
        /// </summary>
        private CGelaendekategorieDatenArray GelaendekategorieDaten = new CGelaendekategorieDatenArray();

        /// <summary>
        /// Only stores the document; no setting is read or checked here.
        /// </summary>
        public CWindsogBerechnung(CBaseWindsogDocument _pWindsogSteildachDoc)
        {
            pWindsogSteildachDoc = _pWindsogSteildachDoc;
        }

        /// <summary>
        /// Takes the highest z over all vertices of the document's polygon set, not of a single
        /// object, so every region gets the same base height. The maximum starts at 0, so vertices
        /// with negative z never lower it. The eaves height and, when an edge with a roof type is
        /// given, that type's extra height are added. Example: top vertex at 4.2 and m_TraufHoehe
        /// 3.0 give 7.2 before rounding to two decimals.
        /// </summary>
        public double GetWirksameHoehe(CKantenBerechnung pKantenBerechnung)
        {
            double z = 0;
            CPolygonSet pPolygonSet = pWindsogSteildachDoc.m_PolygonSet;
            if (pPolygonSet != null)
            {
                foreach (CVertex pVertex in pPolygonSet.Vertices)
                {
                    z = Math.Max(z, pVertex.z);
                }
            }

            double ret = z + pWindsogSteildachDoc.m_BaseWindsogDaten.m_TraufHoehe;

            if (pKantenBerechnung != null)
            {
                if (pKantenBerechnung.pNormDachtyp != null)
                {
                    ret += pKantenBerechnung.pNormDachtyp.GetZusatzWirksameHoehe();
                }
            }

            CRunden.SicherAufrunden(ref ret, 2);
            return ret;
        }

        /// <summary>
        /// Limits twice the effective height by the given width; example: height 7.2 and width 10
        /// give min(14.4, 10) = 10.
        /// </summary>
        public double GetE(double BreiteSenkrechtZuFirstEtc, CKantenBerechnung pKantenBerechnung)
        {
            double ret = Math.Min(2 * GetWirksameHoehe(pKantenBerechnung), BreiteSenkrechtZuFirstEtc);
            CRunden.SicherAufrunden(ref ret, 2);
            return ret;
        }

        /// <summary>
        /// Each fraction divides the already rounded e and rounds again to two decimals, so e/2,
        /// e/4 and e/10 are derived from the same e.
        /// </summary>
        public double GetE2(double BreiteSenkrechtZuFirstEtc, CKantenBerechnung pKantenBerechnung)
        {
            double ret = GetE(BreiteSenkrechtZuFirstEtc, pKantenBerechnung) / 2;
            CRunden.SicherAufrunden(ref ret, 2);
            return ret;
        }

        public double GetE4(double BreiteSenkrechtZuFirstEtc, CKantenBerechnung pKantenBerechnung)
        {
            double ret = GetE(BreiteSenkrechtZuFirstEtc, pKantenBerechnung) / 4;
            CRunden.SicherAufrunden(ref ret, 2);
            return ret;
        }

        public double GetE10(double BreiteSenkrechtZuFirstEtc, CKantenBerechnung pKantenBerechnung)
        {
            double ret = GetE(BreiteSenkrechtZuFirstEtc, pKantenBerechnung) / 10;
            CRunden.SicherAufrunden(ref ret, 2);
            return ret;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each branch reads "fixed setting, or Manuell
        /// with an area in range". A manual area of 1 or less takes cpe1, above 10 takes cpe10, and
        /// anything in between is interpolated with log10 of the area. At exactly 10 the log is 1,
        /// so the result is cpe10 as well; example: cpe1 -2.0, cpe10 -1.2 and area 5 give -2.0 +
        /// 0.8 * 0.699, about -1.44.
        /// </summary>
        public double BerechneCPE(double cpe10, double cpe1)
        {
            if (m_LasteinzugArt == T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter || m_LasteinzugArt == T_WindsogSteildachLastEinzugsflaeche.Manuell && m_LasteinzugManuell <= 1)
            {
                return cpe1;
            }
            else if (m_LasteinzugArt == T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter || m_LasteinzugArt == T_WindsogSteildachLastEinzugsflaeche.Manuell && m_LasteinzugManuell > 10)
            {
                return cpe10;
            }
            else if (m_LasteinzugArt == T_WindsogSteildachLastEinzugsflaeche.Manuell)
            {
                // Logarithmische Interpolation

                return cpe1 + (cpe10 - cpe1) * Math.Log10(m_LasteinzugManuell);
            }

            // Reached only for an enum value not handled above; it asserts and falls back to the 1
            // m² value.
            CObject.ASSERT(false);
            return cpe1;
        }

        /// <summary>
        /// Reads the slope from the region's edge calculation object and delegates to the
        /// slope-based overload.
        /// </summary>
        public double BerechneCPE(CBerechnungsObjectBereich pBereich, CTabellenCPEWertArray.T_InitTabellenCPEWertArray GetTabelle)
        {
            double Dachneigung = pBereich.pKantenBerechnung.pBerechnungsObject.DachNeigung;
            return BerechneCPE(Dachneigung, GetTabelle);
        }

        /// <summary>
        /// A fresh table is filled by the delegate on every call. The slope's absolute value is
        /// used, so negative slopes read the same rows. Rows are scanned from the last one down,
        /// and the first row whose Neigung is at or below the slope is used, which relies on rows
        /// being sorted by rising Neigung. A slope at or above the last row's Neigung takes that
        /// row unchanged.
        /// </summary>
        public double BerechneCPE(double Dachneigung, CTabellenCPEWertArray.T_InitTabellenCPEWertArray GetTabelle)
        {
            // -----
            // Zugriff auf den Tabellenwert abhängig von der Dachneigung

            CTabellenCPEWertArray Tabelle = new CTabellenCPEWertArray();

            Dachneigung = Math.Abs(Dachneigung);

            GetTabelle.Invoke(Tabelle);

            for (int i = Tabelle.Count - 1; i >= 0; i--)
            {
                if (Dachneigung >= Tabelle[i].Neigung)
                {
                    // Interpolation toward the next row happens only when both cpe10 and cpe1 keep
                    // their sign across the two rows. Math.Sign of 0 is 0, so a row pair like -0.2
                    // and 0.0 or -0.2 and +0.2 gives a step and the lower row's values are used as
                    // they are.
                    if (i < Tabelle.Count - 1 &&
                        Math.Sign(Tabelle[i].cpe10) == Math.Sign(Tabelle[i + 1].cpe10) &&
                        Math.Sign(Tabelle[i].cpe1) == Math.Sign(Tabelle[i + 1].cpe1))
                    {
                        double cpe10 = CLineareInterpolation.Calc(Dachneigung, Tabelle[i].Neigung, Tabelle[i].cpe10, Tabelle[i + 1].Neigung, Tabelle[i + 1].cpe10);
                        double cpe1 = CLineareInterpolation.Calc(Dachneigung, Tabelle[i].Neigung, Tabelle[i].cpe1, Tabelle[i + 1].Neigung, Tabelle[i + 1].cpe1);
                        return BerechneCPE(cpe10, cpe1);
                    }
                    else
                    {
                        return BerechneCPE(Tabelle[i].cpe10, Tabelle[i].cpe1);
                    }
                }
            }

            // Reached when the slope lies below the first row's Neigung; the first row is then
            // used after the assert.
            CObject.ASSERT(false);
            return BerechneCPE(Tabelle[0].cpe10, Tabelle[0].cpe1);
        }

        /// <summary>
        /// The Teiler is rounded to the nearest whole number by adding 0.5 and truncating: 2.0
        /// selects case 2, 0.5 becomes 1, and any Teiler below 0.5 selects case 0, which returns
        /// only the region's Auflast.
        /// </summary>
        public double GetWiderstandDeckung(CBerechnungsObjectBereich pBereich, CZiegelKlammerVerlegung KlammerVerlegung)
        {
            switch ((int)(KlammerVerlegung.Teiler + 0.5))
            {
                case 0: return pBereich.LastUndBeiwerte.Auflast;
                case 1: return pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_1;
                case 2: return pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_2;
                case 3: return pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_3;
                default: CObject.ASSERT(false); break;
            }
            return 0;
        }

        /// <summary>
        /// Tries the candidate schemes in array order and returns true with the first one that
        /// holds. Under FachRegel_2009 a scheme holds when the (negative) suction plus its
        /// resistance is at least -0.0001. Otherwise it holds when the required count per m² does
        /// not exceed tiles per m² divided by Teiler; example: 10 tiles per m² and Teiler 2 allow
        /// 5, so a required 4.2 passes. A Teiler of 0 gives capacity 0.
        /// </summary>
        public bool GetZiegelKlammerVerlegung(CBerechnungsObjectBereich pBereich, out CZiegelKlammerVerlegung KlammerVerlegung)
        {
            CZiegelKlammerVerlegungArray Array = new CZiegelKlammerVerlegungArray(m_ZiegelKlammer.m_ZiegelKlammerTyp, m_Steildach_Windsognorm, pBereich.pKantenBerechnung.pBerechnungsObject.DachNeigung);

            for (int i = 0; i < Array.Count; i++)
            {
                KlammerVerlegung = Array[i];

                if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
                {
                    double lastWindsogDeckung = GetWiderstandDeckung(pBereich, KlammerVerlegung);

                    if (pBereich.LastUndBeiwerte.LastWindsog + lastWindsogDeckung >= -0.0001)
                    {
                        return true;
                    }
                }
                else
                {
                    double AnzahlZiegelDeckung = 0;
                    double AnzahlZiegelJeQM = m_ZiegelKlammer.GetAnzahlZiegelJeQM(false);
                    if (KlammerVerlegung.Teiler > 0)
                    {
                        AnzahlZiegelDeckung = AnzahlZiegelJeQM / KlammerVerlegung.Teiler;
                    }
                    if (pBereich.BefestigerJeQM_Soll <= AnzahlZiegelDeckung)
                    {
                        return true;
                    }
                }
            }
            // No listed scheme fitted, so an n-fold scheme is built: n = whole part of required /
            // tiles + 1, at least 2, and Teiler = 1 / n. Example: required 23 with 10 tiles per m²
            // gives n = 3 and a capacity of 30. The out value is set even though false is
            // returned.
            int TeilerAbgerundet = (int)(pBereich.BefestigerJeQM_Soll / m_ZiegelKlammer.GetAnzahlZiegelJeQM(false)) + 1;
            TeilerAbgerundet = Math.Max(2, TeilerAbgerundet);

            KlammerVerlegung = new CZiegelKlammerVerlegung();
            KlammerVerlegung.Teiler = 1.0 / TeilerAbgerundet;
            KlammerVerlegung.Bezeichnung = string.Format("Kein Befestigungsschema verfügbar. Erforderlich: {0}-fach Befestigung.", TeilerAbgerundet);
            KlammerVerlegung.BezeichnungKurz = string.Format("{0}-fach(!)", TeilerAbgerundet);
            CObject.ASSERT(pBereich.BefestigerJeQM_Soll <= m_ZiegelKlammer.GetAnzahlZiegelJeQM(false) / KlammerVerlegung.Teiler);
            return false;
        }

        /// <summary>
        /// On Trapezblech the spacing may not go below one top-flange spacing; on other decks the
        /// fastener's seam minimum is the bound.
        /// </summary>
        private int GetUntergrenzeBefestigerAbstand_Naht()
        {
            if (m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
            {
                return m_ObergurtAbstand > 0 ? m_ObergurtAbstand : 250;
            }
            else
            {
                return m_BahnBef.m_Befestiger.m_MindestBefInNaht;
            }
        }

        /// <summary>
        /// Same rule as the seam bound, but with the fastener's linear minimum on non-Trapezblech
        /// decks.
        /// </summary>
        private int GetUntergrenzeBefestigerAbstand_Linear()
        {
            if (m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
            {
                return m_ObergurtAbstand > 0 ? m_ObergurtAbstand : 250;
            }
            else
            {
                return m_BahnBef.m_Befestiger.m_MindestBefLinear;
            }
        }

        /// <summary>
        /// Example: a required 1.3 per m² becomes 2 with the default m_MinBefJeQM, so spacings are
        /// computed from at least that density.
        /// </summary>
        private double GetBefestigerJeQMFuerAbstandsBerechnungen(CBerechnungsObjectBereich pBereich)
        {
            return Math.Max(m_MinBefJeQM, pBereich.BefestigerJeQM_Soll);
        }

        /// <summary>
        /// Finds the smallest mid-fastening factor, starting at 1, and within it the first sheet
        /// width in list order, whose spacing 1000 / (width / factor * density) in mm reaches the
        /// lower bound. Example with bound 250 and width 1.0: density 4 gives 250 at factor 1;
        /// density 5 gives 200, so factor 2 halves the width to 0.5 and yields 400. Raising the
        /// factor only shrinks the effective width, which raises the spacing.
        /// </summary>
        private void GetBefestigungsSchema_Naht(CBerechnungsObjectBereich pBereich, CWindsogSteildachBahnBefestigerBefestigungsschema Schema)
        {
            // -----
            // Naht

            int UntergrenzeBefestAbstand = GetUntergrenzeBefestigerAbstand_Naht();
            // Converted from mm to metres here; BahnBreite keeps the width of the last tried sheet
            // and feeds the final per-m² value.
            double MindestBefInNaht = (double)(m_BahnBef.m_Befestiger.m_MindestBefInNaht) / 1000.0;
            double BahnBreite = 1;
            double BefJeQM = GetBefestigerJeQMFuerAbstandsBerechnungen(pBereich);
            // A near-zero density would divide by zero in the spacing formula, so the schema is
            // filled with a neutral result and the search is skipped.
            if (Math.Abs(BefJeQM) <= 0.001)
            {
                Schema.FaktorMittenbefestigung_Naht = 1;
                Schema.BefJeQM = 0;
                Schema.BefestAbstand = 0;
                Schema.FaktorObergurt = 0;
                return;
            }

            Schema.FaktorMittenbefestigung_Naht = 1;

            for (; ; )
            {
                bool Fertig = false;

                // Schema.BahnIndex is the loop variable itself, so after the break it holds the
                // index of the chosen width.
                for (Schema.BahnIndex = 0; Schema.BahnIndex < m_BahnBef.m_BahnBreiten.Count; Schema.BahnIndex++)
                {
                    BahnBreite = m_BahnBef.GetBahnbreiteWirksam(Schema.BahnIndex) / Schema.FaktorMittenbefestigung_Naht;

                    // Truncation to whole mm can only lower the spacing, so the bound check sees
                    // the rounded-down value.
                    Schema.BefestAbstand = (int)(1000 * (1.0 / BahnBreite / BefJeQM));
                    if (Schema.BefestAbstand >= UntergrenzeBefestAbstand)
                    {
                        Fertig = true;
                        break;
                    }
                }

                if (Fertig)
                {
                    break;
                }

                Schema.FaktorMittenbefestigung_Naht++;
            }

            // On trapezoidal steel the spacing is cut down to a whole multiple of the top-flange
            // spacing, using 250 mm when none is set. This is integer division: 480 / 250 gives
            // factor 1, so the spacing becomes 250. The spacing is never below one flange spacing,
            // its lower limit above.
            if (m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
            {
                int Obergurtabstand = m_ObergurtAbstand;
                if (Obergurtabstand <= 0)
                {
                    Obergurtabstand = 250;
                }
                Schema.FaktorObergurt = Schema.BefestAbstand / Obergurtabstand;
                Schema.BefestAbstand = Schema.FaktorObergurt * Obergurtabstand;
            }

            // Recomputes the actual density from the final spacing and effective width; example:
            // width 0.5 and spacing 400 give 1000 / 200 = 5.0 per m².
            Schema.BefJeQM = 1000.0 / (BahnBreite * Schema.BefestAbstand);
            CRunden.SicherAufrunden(ref Schema.BefJeQM, 2);

            // The error flag is set but the computed schema is still kept; callers must read
            // Fehler_FaktorMittenbefestigung to notice.
            if (Schema.FaktorMittenbefestigung_Naht > 3)
            {
                Schema.Fehler_FaktorMittenbefestigung = true;
            }

            // MindestBefInNaht was divided by 1000 into metres and is compared here with a
            // width in metres; the spacing just below is compared with the value in mm.
            if (BahnBreite < MindestBefInNaht)
            {
                Schema.Fehler_FaktorMittenbefestigung = true;
            }

            // On Trapezblech the spacing equals a flange multiple, which can lie below the
            // fastener's seam minimum and is then flagged here.
            if (Schema.BefestAbstand < m_BahnBef.m_Befestiger.m_MindestBefInNaht)
            {
                Schema.Fehler_FaktorMittenbefestigung = true;
            }
        }

        /// <summary>
        /// Fixes the spacing within a line at its lower bound and derives the line spacing so that
        /// their product matches the density. Example: spacing 250 mm and density 4 give 1000 /
        /// (0.25 * 4) = 1000 mm between lines, and the recomputed density is again 4.0. Truncating
        /// the line spacing to whole mm can make the recomputed density slightly higher than the
        /// target.
        /// </summary>
        private void GetBefestigungsSchema_Linear(CBerechnungsObjectBereich pBereich, CWindsogSteildachBahnBefestigerBefestigungsschema Schema)
        {
            // -----
            // Linear

            // Abstand in einer Reihe bei Linien-  und Feldbefestigung

            int MindestBefLinear = m_BahnBef.m_Befestiger.m_MindestBefLinear;
            int MindestLinenAbstand = m_BahnBef.m_Befestiger.m_MindestLinenAbstand;

            // Sheet widths play no part in this schema, so index 0 is recorded.
            Schema.BahnIndex = 0;
            Schema.BefestAbstand = GetUntergrenzeBefestigerAbstand_Linear();

            double BefJeQM = GetBefestigerJeQMFuerAbstandsBerechnungen(pBereich);
            Schema.AbstandLinien = (int)(1000.0 / ((double)Schema.BefestAbstand / 1000.0 * BefJeQM));

            // Both checks write the same flag; the second can only set it, never clear it.
            Schema.Fehler_AbstandLinien = Schema.AbstandLinien < MindestLinenAbstand;

            if (Schema.BefestAbstand < MindestBefLinear)
            {
                Schema.Fehler_AbstandLinien = true;
            }

            Schema.BefJeQM = 1000.0 / (Schema.AbstandLinien / 1000.0 * Schema.BefestAbstand);
            CRunden.SicherAufrunden(ref Schema.BefJeQM, 2);
        }

        /// <summary>
        /// Lays fasteners out on a square grid first: spacing = 1000 * sqrt(1 / density) mm, so
        /// density 4 gives 500 mm. On Trapezblech this is moved to a flange multiple. Example with
        /// flange 250: factor 2 gives 500 with line spacing 500 (gap 0), factor 3 gives 750 with
        /// about 333 (gap 417), so 500 is kept and the density stays 4.0.
        /// </summary>
        private void GetBefestigungsSchema_Feld(CBerechnungsObjectBereich pBereich, CWindsogSteildachBahnBefestigerBefestigungsschema Schema)
        {
            // -----
            // Feld

            int UntergrenzeBefestAbstand = m_BahnBef.m_Befestiger.m_MindestBefFeld;
            int MindestFeldLinenAbstand = m_BahnBef.m_Befestiger.m_MindestFeldLinenAbstand;

            double BefJeQM = GetBefestigerJeQMFuerAbstandsBerechnungen(pBereich);
            Schema.BefestAbstand = (int)(1000 * Math.Sqrt(1.0 / BefJeQM));
            Schema.BahnIndex = 0;

            if (m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech)
            {
                int Obergurtabstand = m_ObergurtAbstand;
                if (Obergurtabstand <= 0)
                {
                    Obergurtabstand = 250;
                }
                // Rounds down to a multiple of the top-flange spacing, at least one. The
                // comparison below then picks the larger multiple if it looks closer. That
                // comparison sets a line spacing against a fastener spacing, both in mm.
                Schema.FaktorObergurt = Schema.BefestAbstand / Obergurtabstand;
                // A grid spacing below one flange spacing, e.g. density 25 giving 200 mm,
                // truncates to factor 0, which is raised to one flange spacing.
                if (Schema.FaktorObergurt == 0)
                {
                    Schema.FaktorObergurt = 1;
                }

                int Befestigungsabstand_1 = Schema.FaktorObergurt * Obergurtabstand;
                int Befestigungsabstand_2 = (Schema.FaktorObergurt + 1) * Obergurtabstand;
                int AbstandLinien1 = (int)(1000 / ((double)Befestigungsabstand_1 / 1000.0 * BefJeQM));
                int AbstandLinien2 = (int)(1000 / ((double)Befestigungsabstand_2 / 1000.0 * BefJeQM));
                if (Math.Abs(AbstandLinien1 - Befestigungsabstand_1) > Math.Abs(AbstandLinien2 - Befestigungsabstand_2))
                {
                    Schema.FaktorObergurt++;
                }

                Schema.BefestAbstand = Schema.FaktorObergurt * Obergurtabstand;
            }

            // The line spacing is derived from the final, possibly flange-aligned spacing, so the
            // density target is kept up to truncation.
            Schema.AbstandLinien = (int)(1000.0 / ((double)Schema.BefestAbstand / 1000.0 * BefJeQM));

            Schema.Fehler_AbstandLinien = Schema.AbstandLinien < MindestFeldLinenAbstand;

            if (Schema.BefestAbstand < UntergrenzeBefestAbstand)
            {
                Schema.Fehler_AbstandLinien = true;
            }

            // Actual density from the chosen grid, rounded to two decimals like the other schemas.
            Schema.BefJeQM = 1000.0 / ((double)Schema.AbstandLinien / 1000.0 * Schema.BefestAbstand);
            CRunden.SicherAufrunden(ref Schema.BefJeQM, 2);
        }

        /// <summary>
        /// Schema is an output object filled in place; it is cleared first, so an unknown schema
        /// type leaves it in its cleared state after the assert.
        /// </summary>
        public void GetBefestigungsSchema(CBerechnungsObjectBereich pBereich, CWindsogSteildachBahnBefestigerBefestigungsschema Schema)
        {
            Schema.Clear();

            switch (m_BahnBef.m_Befestiger.m_Schema)
            {
                case T_WindsogSteildachBefestigungsSchema.Naht: GetBefestigungsSchema_Naht(pBereich, Schema); break;
                case T_WindsogSteildachBefestigungsSchema.Linie: GetBefestigungsSchema_Linear(pBereich, Schema); break;
                case T_WindsogSteildachBefestigungsSchema.Feld: GetBefestigungsSchema_Feld(pBereich, Schema); break;
                default: CObject.ASSERT(false); break;
            }
        }

        /// <summary>
        /// The threshold sits 0.005 above 65, so 65.004 counts as not greater and 65.005 as
        /// greater.
        /// </summary>
        public static bool DachneigungGroesser65Grad(double Dachneigung)
        {
            return Dachneigung >= 65.005;
        }

        /// <summary>
        /// Returns the design load of one fastening for the current fastening type; three types use
        /// a fixed 0.1. A result of zero or less, or a type not listed, becomes 0.001 so the
        /// division in BerechneBefestigerJeQM never divides by zero.
        /// </summary>
        public double GetBemessungslast()
        {
            double BemLast = 0.0;

            switch (m_BefestigungsArt)
            {
                case T_WindsogSteildachBefestigungsArt.BahnBef: BemLast = m_BahnBef.m_Befestiger.m_Last; break;
                case T_WindsogSteildachBefestigungsArt.Ziegel: BemLast = m_ZiegelKlammer.m_KlammerLast; break;
                case T_WindsogSteildachBefestigungsArt.Metalldeckung: BemLast = m_Metalldeckung.m_BemLast; break;
                case T_WindsogSteildachBefestigungsArt.Schiefer: BemLast = 0.1; break;
                case T_WindsogSteildachBefestigungsArt.Auflast: BemLast = 0.1; break;
                case T_WindsogSteildachBefestigungsArt.Verklebung: BemLast = 0.1; break;
            }

            if (BemLast <= 0)
            {
                return 0.001;
            }
            return BemLast;
        }

        /// <summary>
        /// Required count per m² is the absolute load divided by one fastening's design load;
        /// example: load -1.2 and design load 0.4 give 3.0. It needs LastUndBeiwerte.Last from
        /// BerechneLast, so it must run after that step. For tiles on slopes above the 65 degree
        /// threshold at least 1 per m² is required.
        /// </summary>
        public void BerechneBefestigerJeQM(CBerechnungsObjectBereich pBereich)
        {
            // -----
            // Bemessungslast

            double BemLast = GetBemessungslast();

            pBereich.BefestigerJeQM_Soll = Math.Abs(pBereich.LastUndBeiwerte.Last / BemLast);
            CRunden.SicherAufrunden(ref pBereich.BefestigerJeQM_Soll, 2);

            if (m_BefestigungsArt == T_WindsogSteildachBefestigungsArt.Ziegel)
            {
                if (DachneigungGroesser65Grad(pBereich.pKantenBerechnung.pBerechnungsObject.DachNeigung))
                {
                    pBereich.BefestigerJeQM_Soll = Math.Max(pBereich.BefestigerJeQM_Soll, 1);
                }
            }

            // The total for the region's area is computed before the early return, so it is set
            // even when no fastening is needed.
            pBereich.BefestigerAnzahl_Soll = CRunden.Aufrunden(pBereich.BefestigerJeQM_Soll * pBereich.Flaeche);

            // For a near-zero requirement the optimized fields are left as they are by this call.
            if (Math.Abs(pBereich.BefestigerJeQM_Soll) <= 0.009)
            {
                return;
            }

            switch (m_BefestigungsArt)
            {
                case T_WindsogSteildachBefestigungsArt.BahnBef:
                    {
                        CWindsogSteildachBahnBefestigerBefestigungsschema Schema = new CWindsogSteildachBahnBefestigerBefestigungsschema();
                        GetBefestigungsSchema(pBereich, Schema);
                        pBereich.BefestigerJeQM_Optimierung = Schema.BefJeQM;
                    }
                    break;

                case T_WindsogSteildachBefestigungsArt.Ziegel:
                    {
                        CZiegelKlammerVerlegung KlammerVerlegung;
                        // The return value is not needed here: the fallback scheme also has a
                        // positive Teiler, so its capacity becomes the optimized value too.
                        GetZiegelKlammerVerlegung(pBereich, out KlammerVerlegung);

                        // A Teiler of 0 (load-only scheme) sets no per-m² value here, and the
                        // count below then uses the field's existing value.
                        if (KlammerVerlegung.Teiler > 0)
                        {
                            pBereich.BefestigerJeQM_Optimierung = m_ZiegelKlammer.GetAnzahlZiegelJeQM(false) / KlammerVerlegung.Teiler;
                        }
                    }break;

                case T_WindsogSteildachBefestigungsArt.Metalldeckung: pBereich.BefestigerJeQM_Optimierung = m_Metalldeckung.GetBefJeQM(pBereich.BefestigerJeQM_Soll); break;
                case T_WindsogSteildachBefestigungsArt.Schiefer: pBereich.BefestigerJeQM_Optimierung = pBereich.BefestigerJeQM_Soll; break;
                case T_WindsogSteildachBefestigungsArt.Auflast: pBereich.BefestigerJeQM_Optimierung = pBereich.BefestigerJeQM_Soll; break;
                case T_WindsogSteildachBefestigungsArt.Verklebung: pBereich.BefestigerJeQM_Optimierung = pBereich.BefestigerJeQM_Soll; break;
                default: pBereich.BefestigerJeQM_Optimierung = pBereich.BefestigerJeQM_Soll; break;
            }

            pBereich.BefestigerAnzahl_Optimierung = CRunden.Aufrunden(pBereich.BefestigerJeQM_Optimierung * pBereich.Flaeche);
        }

        /// <summary>
        /// Regions are cleared first, so if the polygon pair is missing or their edge counts
        /// differ, the object is left without any regions after the assert. Penetration edges are
        /// processed before the normal edges, and all cpe, cpi, load and fastener steps run only
        /// afterwards over the complete BereichArray.
        /// </summary>
        public void Berechne(CBerechnungsObject pObject, bool BenoetigeGPCPolygon = true)
        {
            pObject.BereichArray.Clear();
            pObject.TempKantenBerechnungArrayDurchdringungen.Clear();

            if (pObject.pOriginalPolygon != null && pObject.pPolygon != null)
            {
                if (pObject.pPolygon.Edges.Count != pObject.pOriginalPolygon.Edges.Count)
                {
                    CObject.ASSERT(false);
                    return;
                }
            }
            else
            {
                CObject.ASSERT(false);
                return;
            }

            // When the selected norm yields no penetration calculation type, the Abzugsflaechen
            // polygons add no regions.
            CBaseWindsogBerechnungsTyp BaseWindsogBerechnungsTypDurchdringung = CNormDachtypDurchdringungBasis.GetBaseWindsogBerechnungsTypDurchdringung(m_Steildach_Windsognorm);
            if (BaseWindsogBerechnungsTypDurchdringung != null)
            {
                for (int i = 0; i < pObject.Abzugsflaechen.Polygone.Count; i++)
                {
                    CPolygon Polygon = pObject.Abzugsflaechen.Polygone[i];

                    for (int j = 0; j < Polygon.Edges.Count; j++)
                    {
                        CEdge Edge = Polygon.Edges[j];
                        // Each penetration edge gets its own one-element array, stored on the
                        // object so the created CKantenBerechnung stays referenced from it.
                        CKantenBerechnungArray KantenBerechnungArray = new CKantenBerechnungArray();
                        CKantenBerechnung pKantenBerechnung = new CKantenBerechnung();
                        KantenBerechnungArray.Add(pKantenBerechnung);
                        pObject.TempKantenBerechnungArrayDurchdringungen.Add(KantenBerechnungArray);

                        pKantenBerechnung.pBerechnungsObject = pObject;
                        pKantenBerechnung.pEdgeBerechnungsObject = Edge;
                        // Penetration edges get a fresh basic roof type and no norm polygon or
                        // edge, unlike the edge calculations built elsewhere.
                        pKantenBerechnung.pNormDachtyp = new CNormDachtypDurchdringungBasis();
                        pKantenBerechnung.pNormDachtypPolygon = null;
                        pKantenBerechnung.pNormDachtypEdge = null;

                        BaseWindsogBerechnungsTypDurchdringung.AnlegenBereiche(this, pKantenBerechnung);
                    }
                }
            }

            for (int i = 0; i < pObject.EdgesKantenBerechnungArray.Count; i++)
            {
                CKantenBerechnungArray KantenBerechnungArray = pObject.EdgesKantenBerechnungArray[i];

                for (int j = 0; j < KantenBerechnungArray.Count; j++)
                {
                    KantenBerechnungArray[j].AnlegenBereiche(this, BenoetigeGPCPolygon);
                }
            }

            // The order of steps is required: BerechneLast rounds and combines the cpe and cpi set
            // just before, and BerechneBefestigerJeQM reads the load and resistances that
            // BerechneLast writes.
            for (int i = 0; i < pObject.BereichArray.Count; i++)
            {
                CBerechnungsObjectBereich pBereich = pObject.BereichArray[i];
                // Sets the back-reference before the steps below run.
                pBereich.pBerechnungsObjectZugehoerig = pObject;

                BerechneCPE(pBereich);
                BerechneCPI(pBereich);
                BerechneLast(pBereich);
                BerechneBefestigerJeQM(pBereich);
            }
        }

        /// <summary>
        /// The edge calculation decides which table and inputs apply; it receives this instance to
        /// call the public cpe methods.
        /// </summary>
        private void BerechneCPE(CBerechnungsObjectBereich pBereich)
        {
            pBereich.pKantenBerechnung.BerechneCPE(this, pBereich);
        }

        /// <summary>
        /// Without any openings the value is 0.35. Otherwise gegenLuv is the share of openings not
        /// on the windward side, and h/l is the effective height over the length of the edge's norm
        /// roof type. Two curves, for h/l up to 0.25 and from 1 up, are each read by gegenLuv and
        /// then blended by h/l. Example: gegenLuv 0.2 puts both curves at -0.35, and the stored
        /// value is 0.35 after the sign flip, matching the no-opening case.
        /// </summary>
        private void BerechneCPI_Eurocode2005_AnhandLuvGesamt(CBerechnungsObjectBereich pBereich)
        {
            if (m_GebaeudeoeffnungGesamt <= 0.0001)
            {
                pBereich.LastUndBeiwerte.cpi = 0.35;
                return;
            }

            double gegenLuv = (m_GebaeudeoeffnungGesamt - m_GebaeudeoeffnungLuv) / m_GebaeudeoeffnungGesamt;
            double hw = GetWirksameHoehe(pBereich.pKantenBerechnung);

            double FirstGratLaenge = 0;
            if (pBereich.pKantenBerechnung.pNormDachtypEdge != null)
            {
                FirstGratLaenge = pBereich.pKantenBerechnung.pNormDachtypEdge.GetLaenge();
            }
            else
            {
                CObject.ASSERT(false);
            }

            // Stays 0 when the norm edge is missing or has zero length, since h/l cannot be formed
            // then.
            pBereich.LastUndBeiwerte.cpi = 0;

            if (Math.Abs(FirstGratLaenge) >= 0.00001)
            {
                double hw_l = hw / FirstGratLaenge;

                double cpi_h_l_025;
                if (gegenLuv <= 0.33)
                {
                    cpi_h_l_025 = -0.35;
                }
                else if (gegenLuv >= 0.9)
                {
                    cpi_h_l_025 = 0.3;
                }
                else
                {
                    cpi_h_l_025 = CLineareInterpolation.Calc(gegenLuv, 0.33, -0.35, 0.9, 0.3);
                }

                double cpi_h_l_1;
                if (gegenLuv <= 0.33)
                {
                    cpi_h_l_1 = -0.35;
                }
                else if (gegenLuv >= 0.95)
                {
                    cpi_h_l_1 = 0.5;
                }
                else
                {
                    cpi_h_l_1 = CLineareInterpolation.Calc(gegenLuv, 0.33, -0.35, 0.95, 0.5);
                }

                double cpi;
                if (hw_l <= 0.25)
                {
                    cpi = cpi_h_l_025;
                }
                else if (hw_l >= 1)
                {
                    cpi = cpi_h_l_1;
                }
                else
                {
                    cpi = CLineareInterpolation.Calc(hw_l, 0.25, cpi_h_l_025, 1, cpi_h_l_1);
                }

                // Stored with reversed sign, unlike the dominant-side values, which are stored as
                // returned.
                pBereich.LastUndBeiwerte.cpi = -cpi;
            }
        }

        /// <summary>
        /// Returns the factor times the fixed 0.8: 0.6 for Doppelt and 0.72 for Dreifach; Keine
        /// asserts and gives 0, and unknown values assert and give the Dreifach value.
        /// </summary>
        private static double GetDominanteSeiteInnendruck(T_WindsogSteildachDominanteSeiteInnendruck Typ)
        {
            double OefnungFlaecheLeewand = 0.8;
            switch (Typ)
            {
                case T_WindsogSteildachDominanteSeiteInnendruck.Keine: CObject.ASSERT(false); return 0;
                case T_WindsogSteildachDominanteSeiteInnendruck.Doppelt: return 0.75 * OefnungFlaecheLeewand;
                case T_WindsogSteildachDominanteSeiteInnendruck.Dreifach: return 0.9 * OefnungFlaecheLeewand;
                default: CObject.ASSERT(false); return 0.9 * OefnungFlaecheLeewand;
            }
        }

        /// <summary>
        /// Closed and evenly open buildings both get 0; only other opening types look at the
        /// dominant side.
        /// </summary>
        private void BerechneCPI_Eurocode2005(CBerechnungsObjectBereich pBereich)
        {
            if (m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Geschlossen)
            {
                pBereich.LastUndBeiwerte.cpi = 0;
                return;
            }
            if (m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Offen_Gleichverteilt)
            {
                pBereich.LastUndBeiwerte.cpi = 0;
                return;
            }

            switch (m_DominanteSeiteInnendruck)
            {
                case T_WindsogSteildachDominanteSeiteInnendruck.Keine: BerechneCPI_Eurocode2005_AnhandLuvGesamt(pBereich); break;
                case T_WindsogSteildachDominanteSeiteInnendruck.Doppelt: pBereich.LastUndBeiwerte.cpi = GetDominanteSeiteInnendruck(m_DominanteSeiteInnendruck); break;
                case T_WindsogSteildachDominanteSeiteInnendruck.Dreifach: pBereich.LastUndBeiwerte.cpi = GetDominanteSeiteInnendruck(m_DominanteSeiteInnendruck); break;
                default:
                    CObject.ASSERT(false);
                    BerechneCPI_Eurocode2005_AnhandLuvGesamt(pBereich);
                    break;
            }
        }

        /// <summary>
        /// The Eurocode branch returns early, so the FachRegel_2009 override at the end never
        /// touches it. For the other norms a building that is not open by IstGebaeudeOffen and is
        /// closed or evenly open gets 0. Otherwise the value comes from the opening areas, and 0.8
        /// is used when no total opening area is given. Example: a non-windward share of 0.6 falls
        /// in the flat part and gives 0.2.
        /// </summary>
        private void BerechneCPI(CBerechnungsObjectBereich pBereich)
        {
            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.EUROCODE2005)
            {
                BerechneCPI_Eurocode2005(pBereich);
                return;
            }

            bool Istoffen_Windsognorm = CGebaeudeOffenTypEingabe.IstGebaeudeOffen(m_Steildach_Windsognorm, m_OffenArt, m_DeckunterlageTyp);
            if (!Istoffen_Windsognorm && m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Geschlossen)
            {
                pBereich.LastUndBeiwerte.cpi = 0;
            }
            else if (!Istoffen_Windsognorm && m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Offen_Gleichverteilt)
            {
                pBereich.LastUndBeiwerte.cpi = 0;
            }
            else if (m_GebaeudeoeffnungGesamt <= 0.0001)
            {
                pBereich.LastUndBeiwerte.cpi = 0.8;
            }
            else
            {
                double gegenLuv = (m_GebaeudeoeffnungGesamt - m_GebaeudeoeffnungLuv) / m_GebaeudeoeffnungGesamt;

                // Piecewise in the non-windward share: 0.8 up to 0.1, then down to 0.2 by 0.47,
                // flat until 0.78, then from -0.3 to -0.5 by 0.9. Above 0.9 the value is -0.5.
                // Between 0.78 and 0.9 the curve does not join the flat 0.2 part.
                if (gegenLuv <= 0.1)
                {
                    pBereich.LastUndBeiwerte.cpi = 0.8;
                }
                else if (gegenLuv <= 0.47)
                {
                    pBereich.LastUndBeiwerte.cpi = CLineareInterpolation.Calc(gegenLuv, 0.1, 0.8, 0.47, 0.2);
                }
                else if (gegenLuv <= 0.78)
                {
                    pBereich.LastUndBeiwerte.cpi = 0.2;
                }
                else if (gegenLuv <= 0.9)
                {
                    pBereich.LastUndBeiwerte.cpi = CLineareInterpolation.Calc(gegenLuv, 0.78, -0.3, 0.9, -0.5);
                }
                else
                {
                    pBereich.LastUndBeiwerte.cpi = -0.5;
                }
            }

            // Under FachRegel_2009 a closed or Stroemungshemmend underlay forces 0, whatever the
            // opening data gave above.
            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                if (m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.Geschlossen || m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.Stroemungshemmend)
                {
                    pBereich.LastUndBeiwerte.cpi = 0;
                }
            }
        }

        /// <summary>
        /// Picks a base value by wind zone, 0 for any zone not listed. Above 800 it is scaled by
        /// 0.2 + height / 1000; example: height 1000 gives factor 1.2 and zone 2 becomes 0.39 * 1.2
        /// = 0.468. At 800 the factor would be exactly 1, so the scaling joins without a jump.
        /// </summary>
        private double GetQRef()
        {
            double ret = 0;

            switch (m_Windzone)
            {
                case T_WindsogSteildachWindzone.Windzone1: ret = 0.32; break;
                case T_WindsogSteildachWindzone.Windzone2: ret = 0.39; break;
                case T_WindsogSteildachWindzone.Windzone3: ret = 0.47; break;
                case T_WindsogSteildachWindzone.Windzone4: ret = 0.56; break;
            }

            if (m_HoeheNN > 800)
            {
                double Temp = 0.2 + ((double)m_HoeheNN) / 1000.0;
                ret *= Temp;
            }

            return ret;
        }

        /// <summary>
        /// Returns null for a category not listed, which makes BerechneStaudruck leave the pressure
        /// at 0.
        /// </summary>
        private CGelaendekategorieDaten GetGelaendekategorieDaten()
        {
            switch (m_Gelaendekategorie)
            {
                case T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland: return GelaendekategorieDaten.Binnenland;
                case T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah: return GelaendekategorieDaten.Kuestennah;
                case T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee: return GelaendekategorieDaten.Nordsee;
            }
            return null;
        }

        /// <summary>
        /// Also stores the effective height on the region. The pressure stays 0 when the height is
        /// not positive, when the category's numeric value is below 1, or when no terrain data is
        /// found; rounding to three decimals happens only for positive heights.
        /// </summary>
        private void BerechneStaudruck(CBerechnungsObjectBereich pBereich)
        {
            // -----
            // Staudruck

            double hw = GetWirksameHoehe(pBereich.pKantenBerechnung);
            pBereich.WirksameHoehe = hw;

            pBereich.Staudruck = 0;

            if (hw > 0)
            {
                if ((int)m_Gelaendekategorie >= 1)
                {
                    CGelaendekategorieDaten pGelaendekategorieDaten = GetGelaendekategorieDaten();
                    if (pGelaendekategorieDaten != null)
                    {
                        pBereich.Staudruck = pGelaendekategorieDaten.GetStaudruck(hw, GetQRef());
                    }
                }
                CRunden.SicherAufrunden(ref pBereich.Staudruck, 3);
            }
        }

        /// <summary>
        /// True only when FachRegel_2009 is selected and the tile item reports a certificate.
        /// </summary>
        private bool IstFachregel2010UndHabePruefzeugnis(CWindsogSteildachZiegel pItem)
        {
            if (m_Steildach_Windsognorm != T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                return false;
            }

            return pItem.HabeEinPruefzeugnis();
        }

        /// <summary>
        /// True only when FachRegel_2009 is selected and the tile item reports having no
        /// certificate.
        /// </summary>
        public bool IstNebenbedinungVerletzt_Fachregel2010OhnePruefzeugnis(CWindsogSteildachZiegel pItem)
        {
            return m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009 &&
                   pItem.OhnePruefzeugnis();
        }

        /// <summary>
        /// Evaluates the unit-free formula and keeps three decimals by scaling by 1000, passing
        /// through CRunden.Abrunden and scaling back; an empty formula yields 0.
        /// </summary>
        private double GetWiderstandTeilwBefestigteDachziegel(CBerechnungsObjectBereich pBereich, int TypVerklammerung)
        {
            string Formel = GetWiderstandTeilwBefestigteDachziegelAlsFormel(pBereich, TypVerklammerung, false);
            if (string.IsNullOrEmpty(Formel))
            {
                return 0;
            }
            return CRunden.Abrunden(CCommon.strtodFormel(Formel) * 1000) / 1000.0;
        }

        /// <summary>
        /// Builds (tiles per fastening group * fastening resistance + Last * cos(slope) /
        /// cos(45°)), using the main roof slope for dormers. Without a certificate under
        /// FachRegel_2009, Last is the tile self-load and the fastening term uses the clamp load.
        /// Otherwise values come from the certificate for the chosen 1/n pattern; pattern 1 falls
        /// back to the 1/2 values, and a missing certificate leaves both at 0. Units are inserted
        /// only when MitFormel is set.
        /// </summary>
        public string GetWiderstandTeilwBefestigteDachziegelAlsFormel(CBerechnungsObjectBereich pBereich, int TypVerklammerung, bool MitFormel)
        {
            double Last = 0, Last_Formel = 0;

            double Dachneigung = GetDachneigungAberBeiGaubeDieDerHauptflaeche(pBereich.pKantenBerechnung.pBerechnungsObject);

            // With a certificate but none for 1/3, the 1/3 resistance is 1.3 times the dead load.
            // With MitFormel only a short label replaces the dead-load formula, so only the
            // MitFormel false text is meant for evaluation.
            if (IstFachregel2010UndHabePruefzeugnis(m_ZiegelKlammer) && !m_ZiegelKlammer.m_Pruefzeugniss_Verklammerung_1_3 && TypVerklammerung == 3)
            {
                string w;

                if (MitFormel)
                {
                    w = string.Format("Auflast({0}°)", CCommon.FormatLocale_OhneNullenAmEnde(Dachneigung, 2, false));
                }
                else
                {
                    w = GetAuflastAlsFormel(pBereich, MitFormel);
                }

                w += " * 1.3";
                return w;
            }

            if (IstNebenbedinungVerletzt_Fachregel2010OhnePruefzeugnis(m_ZiegelKlammer))
            {
                Last = GetEigenlastZiegel();
                Last_Formel = m_ZiegelKlammer.m_KlammerLast;
            }
            else
            {
                switch (TypVerklammerung)
                {
                    case 1:
                        {
                            if (m_ZiegelKlammer.m_Pruefzeugniss_Verklammerung_1_1)
                            {
                                Last = m_ZiegelKlammer.m_Abhebewiderstand_1_1;
                                Last_Formel = m_ZiegelKlammer.m_CharacteristischeWiderstandBefestiger_1_1;
                            }
                            else if (m_ZiegelKlammer.m_Pruefzeugniss_Verklammerung_1_2)
                            {
                                Last = m_ZiegelKlammer.m_Abhebewiderstand_1_2;
                                Last_Formel = m_ZiegelKlammer.m_CharacteristischeWiderstandBefestiger_1_2;
                            }
                        }
                        break;

                    case 2:
                        {
                            if (m_ZiegelKlammer.m_Pruefzeugniss_Verklammerung_1_2)
                            {
                                Last = m_ZiegelKlammer.m_Abhebewiderstand_1_2;
                                Last_Formel = m_ZiegelKlammer.m_CharacteristischeWiderstandBefestiger_1_2;
                            }
                        }
                        break;

                    case 3:
                        {
                            if (m_ZiegelKlammer.m_Pruefzeugniss_Verklammerung_1_3)
                            {
                                Last = m_ZiegelKlammer.m_Abhebewiderstand_1_3;
                                Last_Formel = m_ZiegelKlammer.m_CharacteristischeWiderstandBefestiger_1_3;
                            }
                        }
                        break;
                }
            }

            // Example: 12 tiles per m² with pattern 3 give 4 fastened tiles per m² in the formula.
            double AnzahlZiegelDeckung = 0;
            double AnzahlZiegelJeQM = m_ZiegelKlammer.GetAnzahlZiegelJeQM(false);
            if (TypVerklammerung > 0)
            {
                AnzahlZiegelDeckung = AnzahlZiegelJeQM / TypVerklammerung;
            }

            return string.Format("({0}*{1} {2} + {3} {4} * cos({5}°)/cos(45°))",
                   CCommon.FormatLocale(AnzahlZiegelDeckung, 2, false),
                   CCommon.FormatLocale(Last_Formel, 3, false), MitFormel ? "kN/m²" : "",
                   CCommon.FormatLocale(Last, 3, false), MitFormel ? "kN/m²" : "",
                   CCommon.FormatLocale_OhneNullenAmEnde(Dachneigung, 2, false));
        }

        /// <summary>
        /// Steps depend on each other: pressure first, then rounding of cpe and cpi, then suction,
        /// dead load and their sum. Under FachRegel_2009 the safety factor and ceq are set here
        /// from the underlay type; other norms use whatever SF the region already holds and skip
        /// ceq. Example: SF 1.35, pressure 0.5 and total cp -1.2 give -0.81, and ceq 0.5 halves it
        /// to -0.405.
        /// </summary>
        private void BerechneLast(CBerechnungsObjectBereich pBereich)
        {
            BerechneStaudruck(pBereich);

            CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.cpe, 3);
            CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.cpi, 3);

            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                pBereich.SF = 1.35;

                switch (m_DeckunterlageTyp)
                {
                    case T_WindsogSteildachDeckunterlageTyp.Geschlossen: pBereich.ceq = 0.50; break;
                    case T_WindsogSteildachDeckunterlageTyp.Stroemungshemmend: pBereich.ceq = 0.50; break;
                    case T_WindsogSteildachDeckunterlageTyp.UnterspannungOhneStroemungshemmend: pBereich.ceq = 0.625; break;
                    case T_WindsogSteildachDeckunterlageTyp.Offen: pBereich.ceq = 1.00; break;
                    default: pBereich.ceq = 1.00; CObject.ASSERT(false); break;
                }
            }

            pBereich.LastUndBeiwerte.LastWindsog = pBereich.SF * pBereich.Staudruck * pBereich.LastUndBeiwerte.GetcpGesamt();

            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                pBereich.LastUndBeiwerte.LastWindsog *= pBereich.ceq;
            }

            CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.LastWindsog, 3);

            pBereich.LastUndBeiwerte.Auflast = GetAuflast(pBereich);

            // A positive sum is clamped to 0, so Last is never positive; example: suction -0.9
            // with dead load 1.0 gives 0 and no fasteners are required. With dead load 0.4 it
            // gives -0.5.
            pBereich.LastUndBeiwerte.Last = pBereich.LastUndBeiwerte.LastWindsog + pBereich.LastUndBeiwerte.Auflast;
            if (pBereich.LastUndBeiwerte.Last > 0)
            {
                pBereich.LastUndBeiwerte.Last = 0;
            }

            // Resistances for the 1/1, 1/2 and 1/3 patterns are stored only under FachRegel_2009,
            // where GetWiderstandDeckung reads them during the tile scheme search.
            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_1 = GetWiderstandTeilwBefestigteDachziegel(pBereich, 1);
                CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_1, 3);
                pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_2 = GetWiderstandTeilwBefestigteDachziegel(pBereich, 2);
                CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_2, 3);
                pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_3 = GetWiderstandTeilwBefestigteDachziegel(pBereich, 3);
                CRunden.SicherAufrunden(ref pBereich.LastUndBeiwerte.WiderstandTeilwBefestigteDachziegel_1_3, 3);
            }
        }

        /// <summary>
        /// Returns false for BahnBef and any unlisted type, which makes the dead-load formula empty
        /// and the dead load 0.
        /// </summary>
        private bool GetGewichtJeQM(out double GewichtJeQM)
        {
            GewichtJeQM = 0;

            switch (m_BefestigungsArt)
            {
                case T_WindsogSteildachBefestigungsArt.Ziegel:
                    GewichtJeQM = m_ZiegelKlammer.GetGewichtZiegel();
                    return true;

                case T_WindsogSteildachBefestigungsArt.Metalldeckung:
                    GewichtJeQM = m_Metalldeckung.m_Gewicht;
                    return true;

                case T_WindsogSteildachBefestigungsArt.Schiefer:
                    GewichtJeQM = 0;
                    return true;

                case T_WindsogSteildachBefestigungsArt.Auflast:
                    GewichtJeQM = 0;
                    return true;

                case T_WindsogSteildachBefestigungsArt.Verklebung:
                    GewichtJeQM = 0;
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For a polygon marked "Gaubenfläche" the slope of the main roof area is used instead of
        /// the dormer's own; that value is expected to be positive.
        /// </summary>
        public static double GetDachneigungAberBeiGaubeDieDerHauptflaeche(CBerechnungsObject pBerechnungsObject)
        {
            if (!pBerechnungsObject.pOriginalPolygon.IstEigenschaft("Gaubenfläche"))
            {
                return pBerechnungsObject.DachNeigung;
            }
            CObject.ASSERT(pBerechnungsObject.DachneigungDerHauptdachflaecheFuerGauben > 0);
            return pBerechnungsObject.DachneigungDerHauptdachflaecheFuerGauben;
        }

        /// <summary>
        /// Builds [0,9 * ]cos(slope°) * weight * 9,81 / 1000,0, with the 0.9 factor only under
        /// EUROCODE2005. Example: 45 kg/m² at 60° evaluates to 0.5 * 45 * 9.81 / 1000, about 0.221,
        /// or about 0.199 with the factor. The literals use a decimal comma, and GetAuflast
        /// evaluates this very string, so edits must keep a form CCommon.strtodFormel parses.
        /// </summary>
        public string GetAuflastAlsFormel(CBerechnungsObjectBereich pBereich, bool MitFormel)
        {
            double GewichtJeQM = 0;

            if (!GetGewichtJeQM(out GewichtJeQM))
            {
                return "";
            }

            double Dachneigung = GetDachneigungAberBeiGaubeDieDerHauptflaeche(pBereich.pKantenBerechnung.pBerechnungsObject);

            string Faktor = "";
            if (m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.EUROCODE2005)
            {
                Faktor = "0,9 * ";
            }

            return string.Format("{0}cos({1}°) * {2} {3} * 9,81 {4} / 1000,0",
                   Faktor,
                   CCommon.FormatLocale_OhneNullenAmEnde(Dachneigung, 2, false),
                   CCommon.FormatLocale(GewichtJeQM, 2, false), MitFormel ? "kg/m²" : "",
                   MitFormel ? "m/s²" : "");
        }

        /// <summary>
        /// Same three-decimal evaluation as for the tile resistances; an empty formula, e.g. for
        /// BahnBef, gives 0.
        /// </summary>
        public double GetAuflast(CBerechnungsObjectBereich pBereich)
        {
            string Formel = GetAuflastAlsFormel(pBereich, false);
            if (string.IsNullOrEmpty(Formel))
            {
                return 0;
            }
            return CRunden.Abrunden(CCommon.strtodFormel(Formel) * 1000) / 1000.0;
        }

        /// <summary>
        /// Self-load without slope cosine or norm factor; example: 45 kg/m² gives 45 * 9.81 / 1000,
        /// about 0.441.
        /// </summary>
        public double GetEigenlastZiegel()
        {
            string Formel = GetEigenlastZiegelAlsFormel(false);
            if (string.IsNullOrEmpty(Formel))
            {
                return 0;
            }
            return CRunden.Abrunden(CCommon.strtodFormel(Formel) * 1000) / 1000.0;
        }

        /// <summary>
        /// Valid only for tile roofs; other fastening types assert and return an empty formula,
        /// which GetEigenlastZiegel turns into 0.
        /// </summary>
        public string GetEigenlastZiegelAlsFormel(bool MitFormel)
        {
            if (m_BefestigungsArt != T_WindsogSteildachBefestigungsArt.Ziegel)
            {
                CObject.ASSERT(false);
                return "";
            }

            double GewichtJeQM = m_ZiegelKlammer.GetGewichtZiegel();

            return string.Format("{0} {1} * 9,81 {2} / 1000,0",
                   CCommon.FormatLocale(GewichtJeQM, 2, false), MitFormel ? "kg/m²" : "",
                   MitFormel ? "m/s²" : "");
        }
    }
}
