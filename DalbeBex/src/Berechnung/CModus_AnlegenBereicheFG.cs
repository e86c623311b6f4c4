/*
 * Chooses how the zones F1, G and F2 are laid out along an edge, then gives each zone its length.
 * InitModus_FGF gathers only the named zone items, tests their sign-flipped 1 m² cpe values left
 * to right against three patterns in a fixed order, and stores the result in Modus. InitLaengen
 * then dispatches on Modus to fill Laenge and the dimension flags of the items inside a
 * CModus_AnlegenBereiche_FGF_Laengen. Modus starts as F1_Rest_F2, so calling InitLaengen without
 * InitModus_FGF uses that layout. In every layout the zones given e4 are placed first and one zone
 * takes the remainder, floored at zero.
 */
using System;
using System.Linq;

namespace DalbeBex.Berechnung
{
    public class CModus_AnlegenBereicheFG
    {
        /// <summary>
        /// Shared instance whose Modus starts as F1_Rest_F2; Modus is public, so a change to it is
        /// seen by every user of this field.
        /// </summary>
        public static CModus_AnlegenBereicheFG DefaultModus_AnlegenBereicheFG = new CModus_AnlegenBereicheFG();
        public T_Modus_AnlegenBereicheFG Modus;

        public CModus_AnlegenBereicheFG()
        {
            this.Modus = T_Modus_AnlegenBereicheFG.F1_Rest_F2;
        }
        /// <summary>
        /// Copy constructor; Other must not be null.
        /// </summary>
        public CModus_AnlegenBereicheFG(CModus_AnlegenBereicheFG Other)
        {
            this.Modus = Other.Modus;
        }

        private void CopyFrom(CModus_AnlegenBereicheFG Other)
        {
            this.Modus = Other.Modus;
        }

        /// <summary>
        /// Items with a null or empty Name are left out, so the checks only see zones that exist;
        /// with G unnamed, the list is just F1 and F2.
        /// </summary>
        private void AddToUsedItemArray(CModus_AnlegenBereiche_Item Item, CModus_AnlegenBereiche_ItemArray UsedItemArray)
        {
            if (!string.IsNullOrEmpty(Item.Name))
            {
                UsedItemArray.Add(Item);
            }
        }

        /// <summary>
        /// PItemCPE picks the value to compare from an item; T_CheckCPEFct is a shape test over a
        /// whole list using such a picker.
        /// </summary>
        public delegate double PItemCPE(CModus_AnlegenBereiche_Item Item);
        public delegate bool T_CheckCPEFct(CModus_AnlegenBereiche_ItemArray ItemArray, PItemCPE pCPE);

        /// <summary>
        /// Every check run through here compares cpe1, the 1 m² value, and never cpe10.
        /// </summary>
        private bool CheckCPE(CModus_AnlegenBereiche_ItemArray ItemArray, T_CheckCPEFct CheckCPEFct)
        {
            return CheckCPEFct.Invoke(ItemArray, (CModus_AnlegenBereiche_Item Item) =>
            {
                return Item.cpe1;
            });
        }

        /// <summary>
        /// True when no value is smaller than the one after it, within a tolerance of 0.001: the
        /// items hold cpe with its sign flipped, so the cpe values rise from left to right. Empty
        /// and one-item lists count as true.
        /// </summary>
        private bool CPELinksNachRechtsAufsteigend(CModus_AnlegenBereiche_ItemArray ItemArray, PItemCPE pCPE)
        {
            for (int i = 1; i < ItemArray.Count; i++)
            {
                if (ObbeNex.Base.CCompare.Compare(
                    pCPE(ItemArray[i - 1]),
                    pCPE(ItemArray[i]),
                    0.001) < 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Mirror of the ascending check: false as soon as a value is greater than the one after
        /// it.
        /// </summary>
        private bool CPELinksNachRechtsAbfallend(CModus_AnlegenBereiche_ItemArray ItemArray, PItemCPE pCPE)
        {
            for (int i = 1; i < ItemArray.Count; i++)
            {
                if (ObbeNex.Base.CCompare.Compare(
                    pCPE(ItemArray[i - 1]),
                    pCPE(ItemArray[i]),
                    0.001) > 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Only three-item lists can pass: both outer values must be no smaller than the middle
        /// one, compared with CCompare at tolerance 0.001; e.g. 1.8, 1.2, 1.8 gives true.
        /// </summary>
        private bool CPELinksRechtsGroesserAlsMitte(CModus_AnlegenBereiche_ItemArray ItemArray, PItemCPE pCPE)
        {
            if (ItemArray.Count != 3)
            {
                return false;
            }
            double nMitte = pCPE(ItemArray[1]);
            int nl = 0;
            int nr = (ItemArray.Count - 1);
            if (ObbeNex.Base.CCompare.Compare(pCPE(ItemArray[nl]), nMitte, 0.001) < 0)
            {
                return false;
            }
            if (ObbeNex.Base.CCompare.Compare(pCPE(ItemArray[nr]), nMitte, 0.001) < 0)
            {
                return false;
            }
            return true;
        }

        public void InitModus_FGF(
            CModus_AnlegenBereiche_Item ItemF1,
            CModus_AnlegenBereiche_Item ItemG,
            CModus_AnlegenBereiche_Item ItemF2)
        {

            CModus_AnlegenBereiche_ItemArray UsedItemArray = new CModus_AnlegenBereiche_ItemArray();
            AddToUsedItemArray(ItemF1, UsedItemArray);
            AddToUsedItemArray(ItemG, UsedItemArray);
            AddToUsedItemArray(ItemF2, UsedItemArray);

            // The order of the tests decides ties: empty, one-item and all-equal lists pass the
            // first test and get F1_G_Rest. Example: 2.0, 1.4, 1.0 passes it too, while 1.0, 1.4,
            // 2.0 fails it and passes the second test, giving Rest_G_F2.
            if (CheckCPE(UsedItemArray, CPELinksNachRechtsAufsteigend))
            {
                this.Modus = T_Modus_AnlegenBereicheFG.F1_G_Rest;
            }
            else if (CheckCPE(UsedItemArray, CPELinksNachRechtsAbfallend))
            {
                this.Modus = T_Modus_AnlegenBereicheFG.Rest_G_F2;
            }
            else if (CheckCPE(UsedItemArray, CPELinksRechtsGroesserAlsMitte))
            {
                this.Modus = T_Modus_AnlegenBereicheFG.F1_Rest_F2;
            }
            else
            {
                // Reached when no pattern fits, for example 1.2, 1.8, 1.2 with G above both
                // neighbours; the layout falls back to F1_Rest_F2 and the ASSERT is raised.
                this.Modus = T_Modus_AnlegenBereicheFG.F1_Rest_F2;
                ObbeNex.CObject.ASSERT(false);
            }
        }

        public void InitLaengen(CModus_AnlegenBereiche_FGF_Laengen Laengen)
        {
            switch (this.Modus)
            {
                case T_Modus_AnlegenBereicheFG.F1_Rest_F2:
                    InitLaengen_F1_Rest_F2(Laengen);
                    break;
                case T_Modus_AnlegenBereicheFG.F1_G_Rest:
                    InitLaengen_F1_G_Rest(Laengen);
                    break;
                case T_Modus_AnlegenBereicheFG.Rest_G_F2:
                    InitLaengen_Rest_G_F2(Laengen);
                    break;
                // An unknown Modus raises the ASSERT and still gets the F1_Rest_F2 lengths.
                default:
                    {
                        ObbeNex.CObject.ASSERT(false);
                        InitLaengen_F1_Rest_F2(Laengen);
                    }
                    break;
            }
        }
        /// <summary>
        /// Each named F zone gets e4, and G takes what is left of the edge. Example: edge 12, e4 3,
        /// both F named gives F1 3, F2 3, G 6; an edge of 5 gives G max(0, -1) = 0. In this layout
        /// G's dimension flags are not set.
        /// </summary>
        private void InitLaengen_F1_Rest_F2(CModus_AnlegenBereiche_FGF_Laengen Laengen)
        {
            double nLaengeRest = Laengen.LaengeEdgeBerechnungsObject;
            if (!string.IsNullOrEmpty(Laengen.F1.Name))
            {
                Laengen.F1.Laenge = Laengen.e4;
                nLaengeRest -= Laengen.F1.Laenge;
                Laengen.F1.bMitMass_Breite = true;
                Laengen.F1.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.F2.Name))
            {
                Laengen.F2.Laenge = Laengen.e4;
                nLaengeRest -= Laengen.F2.Laenge;
                Laengen.F2.bMitMass_Breite = true;
                Laengen.F2.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.G.Name))
            {
                Laengen.G.Laenge = Math.Max(0, nLaengeRest);
            }
        }
        /// <summary>
        /// F1 gets e4, and G is limited both by what is left and by the norm edge minus e4 for each
        /// named F zone. F2 takes the rest. Example: edge 20, norm edge 10, e4 2, both F named
        /// gives F1 2, G min(18, 10 - 4) = 6, F2 12.
        /// </summary>
        private void InitLaengen_F1_G_Rest(CModus_AnlegenBereiche_FGF_Laengen Laengen)
        {
            double nLaengeRest = Laengen.LaengeEdgeBerechnungsObject;
            if (!string.IsNullOrEmpty(Laengen.F1.Name))
            {
                Laengen.F1.Laenge = Laengen.e4;
                nLaengeRest -= Laengen.F1.Laenge;
                Laengen.F1.bMitMass_Breite = true;
                Laengen.F1.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.G.Name))
            {
                // G is never less than zero, even when the norm edge is short.
                Laengen.G.Laenge = Math.Max(0, Math.Min(
                    nLaengeRest,
                    Laengen.LaengeNormDachtypEdge - Laengen.CountCountFBereicheMinName() * Laengen.e4
                    ));
                // Subtracting G here leaves the last zone only the part after F1 and G.
                nLaengeRest -= Laengen.G.Laenge;
                Laengen.G.bMitMass_Breite = true;
                Laengen.G.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.F2.Name))
            {
                Laengen.F2.Laenge = Math.Max(0, nLaengeRest);
            }
        }
        /// <summary>
        /// Mirror of F1_G_Rest: F2 is placed first with e4, G is limited the same way, and F1 takes
        /// the rest.
        /// </summary>
        private void InitLaengen_Rest_G_F2(CModus_AnlegenBereiche_FGF_Laengen Laengen)
        {
            double nLaengeRest = Laengen.LaengeEdgeBerechnungsObject;
            if (!string.IsNullOrEmpty(Laengen.F2.Name))
            {
                Laengen.F2.Laenge = Laengen.e4;
                nLaengeRest -= Laengen.F2.Laenge;
                Laengen.F2.bMitMass_Breite = true;
                Laengen.F2.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.G.Name))
            {
                Laengen.G.Laenge = Math.Max(0, Math.Min(
                    nLaengeRest,
                    Laengen.LaengeNormDachtypEdge - Laengen.CountCountFBereicheMinName() * Laengen.e4
                    ));
                nLaengeRest -= Laengen.G.Laenge;
                Laengen.G.bMitMass_Breite = true;
                Laengen.G.bMitMass_Laenge = true;
            }
            if (!string.IsNullOrEmpty(Laengen.F1.Name))
            {
                Laengen.F1.Laenge = Math.Max(0, nLaengeRest);
            }
        }

    }
}
