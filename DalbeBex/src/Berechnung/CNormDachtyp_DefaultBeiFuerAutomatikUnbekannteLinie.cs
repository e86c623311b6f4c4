/*
 * A roof-type entry shown as worst-case: every edge gets CWindsogBerechnungsTyp_WorstCase, no
 * preview geometry is built, and no NormDachtyp polygon or edge is requested. Its static
 * HabeCPEundBereichsgroesse runs the area and cpe calculation of an object's other edge
 * calculations on temporarily rebuilt areas. It returns the lowest cpe and the narrowest end width
 * among strips starting at zero. Each object's original areas are put back after its edge
 * calculation has been processed.
 */
using System;
using System.Collections.Generic;
using ObbeNex;
using FenbeVan.BasePolygon;
using DalbeBex.Types;

namespace DalbeBex.Berechnung
    {
    public class CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie : CBaseNormDachtyp
        {
        public override string GetName()
            {
            return "worst-case";
            }

        public override T_BaseNormDachtyp GetTyp()
            {
            return T_BaseNormDachtyp.None;
            }

        /// <summary>
        /// Ignores both arguments and returns a new object on every call, including when the edge
        /// has no NormDachtyp edge.
        /// </summary>
        public override CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
            {
            return new CWindsogBerechnungsTyp_WorstCase();
            }

        /// <summary>
        /// Left empty, so pPolygonSet stays unchanged.
        /// </summary>
        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
            {
            }

        /// <summary>
        /// Only reports whether values can be derived; the cpe and the width are discarded.
        /// </summary>
        public static bool HabeCPEundBereichsgroesse(CWindsogBerechnung WindsogBerechnung, CBerechnungsObject pBerechnungsObject)
            {
            double cpe;
            double Bereichsbreite;
            return HabeCPEundBereichsgroesse(WindsogBerechnung, pBerechnungsObject, out cpe, out Bereichsbreite);
            }

        /// <summary>
        /// Returns the smallest entry, or 0 for an empty list; the callers here pass only non-empty
        /// lists.
        /// </summary>
        static double GetMinimum(List<double> Array)
            {
            double cpe = 0;
            for (int i = 0; i < Array.Count; i++)
                {
                if (i == 0)
                    {
                    cpe = Array[i];
                    }
                else
                    {
                    cpe = Math.Min(cpe, Array[i]);
                    }
                }
            return cpe;
            }

        /// <summary>
        /// Returns false with both outputs 0 when the object is null or none of its edge
        /// calculations qualify; otherwise returns true.
        /// </summary>
        public static bool HabeCPEundBereichsgroesse(CWindsogBerechnung WindsogBerechnung, CBerechnungsObject pBerechnungsObject, out double cpe, out double Bereichsbreite)
            {
            cpe = 0;
            Bereichsbreite = 0;
            if (pBerechnungsObject == null)
                {
                return false;
                }
            List<CKantenBerechnung> EdgesKantenBerechnung = new List<CKantenBerechnung>();

            for (int i = 0; i < pBerechnungsObject.EdgesKantenBerechnungArray.Count; i++)
                {
                CKantenBerechnungArray Array = pBerechnungsObject.EdgesKantenBerechnungArray[i];
                if (Array == null)
                    {
                    continue;
                    }
                for (int j = 0; j < Array.Count; j++)
                    {
                    CKantenBerechnung pKantenBerechnung = Array[j];
                    if (pKantenBerechnung == null)
                        {
                        continue;
                        }
                    // Skips edge calculations whose NormDachtyp
                    // IstNormDachtyp_SpezialBehandlungWieIgnorierenOderWorstCase singles out; null
                    // arrays and null entries are skipped as well.
                    if (CBaseNormDachtyp.IstNormDachtyp_SpezialBehandlungWieIgnorierenOderWorstCase(pKantenBerechnung.pNormDachtyp))
                        {
                        continue;
                        }
                    EdgesKantenBerechnung.Add(pKantenBerechnung);
                    }
                }
            if (EdgesKantenBerechnung.Count == 0)
                {
                return false;
                }

            List<double> Array2 = new List<double>();
            List<double> EndeBreitenArray = new List<double>();

            for (int j = 0; j < EdgesKantenBerechnung.Count; j++)
                {
                CKantenBerechnung pKantenBerechnung = EdgesKantenBerechnung[j];

                // The current areas are set aside and the list is emptied, so AnlegenBereiche
                // builds fresh areas for this edge alone.
                CBerechnungsObjectBereichArray BereichArray1 = new CBerechnungsObjectBereichArray();
                BereichArray1.AddRange(pKantenBerechnung.pBerechnungsObject.BereichArray);
                pKantenBerechnung.pBerechnungsObject.BereichArray.Clear();
                pKantenBerechnung.AnlegenBereiche(WindsogBerechnung, false);

                for (int i = 0; i < pKantenBerechnung.pBerechnungsObject.BereichArray.Count; i++)
                    {
                    CBerechnungsObjectBereich pBereich = pKantenBerechnung.pBerechnungsObject.BereichArray[i];
                    // Each new area is linked to its object before BerechneCPE, and its cpe is
                    // collected.
                    pBereich.pBerechnungsObjectZugehoerig = pKantenBerechnung.pBerechnungsObject;
                    pKantenBerechnung.BerechneCPE(WindsogBerechnung, pBereich);
                    Array2.Add(pBereich.LastUndBeiwerte.cpe);
                    if (pBereich.pStreifenInfo != null)
                        {
                        // Only strips starting at zero, within 0.001, contribute their EndeBreite;
                        // e.g. strips 0 to 1.5 and 0 to 2.0 give a width of 1.5.
                        if (Math.Abs(pBereich.pStreifenInfo.StartBreite) <=0.001)
                            {
                            EndeBreitenArray.Add(pBereich.pStreifenInfo.EndeBreite);
                            }
                        }
                    }
                // Restores the areas that existed before this edge was processed.
                pKantenBerechnung.pBerechnungsObject.BereichArray.Clear();
                pKantenBerechnung.pBerechnungsObject.BereichArray.AddRange(BereichArray1);
                BereichArray1.Clear();
                }
            // If no edge produced an area, cpe falls back to -3; otherwise the lowest value wins,
            // e.g. -1.2, -2.5 and -0.8 give -2.5.
            if (Array2.Count == 0)
                {
                cpe = -3;
                }
            else
                {
                cpe = GetMinimum(Array2);
                }
            // Without any zero-start strip, the width is
            // CBaseWindsogBerechnungsTyp.GrosseZahlBereich.
            if (EndeBreitenArray.Count == 0)
                {
                Bereichsbreite = CBaseWindsogBerechnungsTyp.GrosseZahlBereich;
                }
            else
                {
                Bereichsbreite = GetMinimum(EndeBreitenArray);
                }
            return true;
            }

        public override bool BraucheNormDachtyp_PolygonUndEdge()
            {
            return false;
            }
        }
    }
