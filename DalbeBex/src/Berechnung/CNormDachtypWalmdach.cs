/*
 * Describes a roof with four sloped faces over a Laenge by Breite rectangle, with its inputs held
 * in a CNormDachtypDialogWerteWalmdach. It builds a display name that shows one slope when all
 * four agree. It picks the wind suction calculation type for an edge from its Traufe, Grat and
 * First properties, and under FachRegel_2009 also Kehle. It sets up the 3D preview with all four
 * slopes. Unlike the other roof types here, the Kehle case also reads pEdgeBerechnungsObject of
 * the edge calculation.
 */
using System;
using System.Text;
using ObbeNex;
using FenbeVan.BasePolygon;
using DalbeBex.Types;
using DalbeBex.Berechnung.Eurocode2005;
using DalbeBex.Berechnung.Fachregel2009;

namespace DalbeBex.Berechnung
    {
    public class CNormDachtypWalmdach : CNormDachtypMitAusmittlung
        {
        public CNormDachtypDialogWerteWalmdach Dialog;

        public CNormDachtypWalmdach()
            {
            pDialog = Dialog = new CNormDachtypDialogWerteWalmdach();
            }

        /// <summary>
        /// Each of Neigung2 to Neigung4 is compared only with Neigung1, not with each other; e.g.
        /// 30, 30.0009, 29.9991, 30 gives true with DN 30, although the second and third values
        /// differ by 0.0018.
        /// </summary>
        public bool DachneigungenSindGleich(out double DN)
            {
            if ((Math.Abs(Dialog.m_Neigung1 - Dialog.m_Neigung2) < 0.001) && (Math.Abs(Dialog.m_Neigung1 - Dialog.m_Neigung3) < 0.001) && (Math.Abs(Dialog.m_Neigung1 - Dialog.m_Neigung4) < 0.001))
                {
                DN = Dialog.m_Neigung1;
                return true;
                }
            DN = 0;
            return false;
            }

        public override string GetName()
            {
            StringBuilder Text = new StringBuilder();
            AppendText(Text, "Walmdach");
            AppendLB(Text, Dialog.m_Laenge, Dialog.m_Breite);

            double DN;
            // One DN when all four agree, otherwise all four values as DN1 to DN4.
            if (DachneigungenSindGleich(out DN))
                {
                AppendNeigung(Text, "DN:", DN);
                }
            else
                {
                AppendNeigung(Text, "DN1:", Dialog.m_Neigung1);
                AppendNeigung(Text, "DN2:", Dialog.m_Neigung2);
                AppendNeigung(Text, "DN3:", Dialog.m_Neigung3);
                AppendNeigung(Text, "DN4:", Dialog.m_Neigung4);
                }

            return Text.ToString();
            }

        public override T_BaseNormDachtyp GetTyp()
            {
            return T_BaseNormDachtyp.Walmdach;
            }

        /// <summary>
        /// Returns null without asserting when the edge or pWindsogSteildachDoc is missing; under
        /// EUROCODE2005 the order is Traufe, Grat, First, and the first match wins.
        /// </summary>
        public override CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
            {
            if (pKantenBerechnung.pNormDachtypEdge == null)
                {
                return null;
                }
            if (WindsogBerechnung.pWindsogSteildachDoc == null)
                {
                return null;
                }
            if (WindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.EUROCODE2005)
                {
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_WalmdachTraufe();
                    }

                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Grat"))
                    {
                    return new CWindsogBerechnungsTyp_WalmdachGrat();
                    }

                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("First"))
                    {
                    return new CWindsogBerechnungsTyp_WalmdachFirst();
                    }
                }
            else if (WindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
                {
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_Walmdach_Fachregel2009Traufe();
                    }
                // Must come before the plain Grat check, or an edge whose NormDachtyp edge is Grat
                // but whose calculation object is Kehle would get the Grat type. The null check
                // sends edges without a calculation object down the Grat path.
                if ( (pKantenBerechnung.pEdgeBerechnungsObject!=null) && (pKantenBerechnung.pEdgeBerechnungsObject.IstEigenschaft("Kehle")) && (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Grat")))
                    {
                    return new CWindsogBerechnungsTyp_Walmdach_Fachregel2009Kehle();
                    }

                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Grat"))
                    {
                    return new CWindsogBerechnungsTyp_Walmdach_Fachregel2009Grat();
                    }
                
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("First"))
                    {
                    return new CWindsogBerechnungsTyp_Walmdach_Fachregel2009First();
                    }
                }
            // No checked property matched, or the norm is neither value: returns null after the
            // assertion.
            CObject.ASSERT(false);
            return null;
            }

        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
            {
            // All four dialog slopes are passed in order, so no position is held at 90 as in
            // Pultdach and Satteldach.
            InitAusmittlung(Dialog.m_Laenge, Dialog.m_Breite, Dialog.m_Neigung1, Dialog.m_Neigung2, Dialog.m_Neigung3, Dialog.m_Neigung4);
            InitPolygonSet(pPolygonSet);
            return;
            }
        }
    }
