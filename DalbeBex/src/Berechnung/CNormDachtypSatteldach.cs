/*
 * Describes a two-slope roof over a Laenge by Breite rectangle, with its inputs held in a
 * CNormDachtypDialogWerteSatteldach. It builds a display name that shows one slope when both agree
 * within 0.001. It picks the wind suction calculation type for an edge by its Traufe, Ortgang or
 * First property under the selected norm, and sets up the 3D preview through the base class.
 * GetNameDirekt is the hook through which a subclass reuses the name formatting under another roof
 * word.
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
    public class CNormDachtypSatteldach : CNormDachtypMitAusmittlung
        {
        public CNormDachtypDialogWerteSatteldach Dialog;

        public CNormDachtypSatteldach()
            {
            // Base field pDialog and typed field Dialog refer to the same object.
            pDialog = Dialog = new CNormDachtypDialogWerteSatteldach();
            }

        /// <summary>
        /// Compares the two slopes with tolerance 0.001 and reports Neigung1 as the common value;
        /// e.g. 35 and 35.0005 give true with DN 35, while 35 and 40 give false with DN 0.
        /// </summary>
        public bool DachneigungenSindGleich(out double DN)
            {
            if (Math.Abs(Dialog.m_Neigung1 - Dialog.m_Neigung2) < 0.001)
                {
                DN = Dialog.m_Neigung1;
                return true;
                }
            DN = 0;
            return false;
            }

        protected virtual string GetNameDirekt()
            {
            return "Satteldach";
            }

        public override string GetName()
            {
            StringBuilder Text = new StringBuilder();
            AppendText(Text, GetNameDirekt());
            AppendLB(Text, Dialog.m_Laenge, Dialog.m_Breite);

            double DN;
            // Equal slopes are shown once as DN, different ones as DN1 and DN2.
            if (DachneigungenSindGleich(out DN))
                {
                AppendNeigung(Text, "DN:", DN);
                }
            else
                {
                AppendNeigung(Text, "DN1:", Dialog.m_Neigung1);
                AppendNeigung(Text, "DN2:", Dialog.m_Neigung2);
                }

            return Text.ToString();
            }

        public override T_BaseNormDachtyp GetTyp()
            {
            return T_BaseNormDachtyp.Satteldach;
            }

        /// <summary>
        /// Checks run in the order Traufe, Ortgang, First, and the first property present decides;
        /// returns null without asserting when the edge or pWindsogSteildachDoc is missing.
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
                    return new CWindsogBerechnungsTyp_SteildachTraufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Ortgang"))
                    {
                    return new CWindsogBerechnungsTyp_SteildachOrtgang();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("First"))
                    {
                    return new CWindsogBerechnungsTyp_SteildachFirst();
                    }
                }
            else if (WindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
                {
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_Satteldach_Fachregel2009Traufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Ortgang"))
                    {
                    return new CWindsogBerechnungsTyp_Satteldach_Fachregel2009Ortgang();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("First"))
                    {
                    return new CWindsogBerechnungsTyp_Satteldach_Fachregel2009First();
                    }
                }
            // No checked property matched, or the norm is neither value: returns null after the
            // assertion.
            CObject.ASSERT(false);
            return null;
            }

        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
            {
            // The two dialog slopes go to the first and third positions, and 90 to the second and
            // fourth.
            InitAusmittlung(Dialog.m_Laenge, Dialog.m_Breite, Dialog.m_Neigung1, 90, Dialog.m_Neigung2, 90);
            InitPolygonSet(pPolygonSet);
            return;
            }
        }
    }
