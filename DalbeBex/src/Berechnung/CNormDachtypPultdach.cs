/*
 * Describes a single-slope roof over a Laenge by Breite rectangle, with its inputs held in a
 * CNormDachtypDialogWertePultdach. It formats a display name and chooses a wind suction
 * calculation type for an edge from the edge's property names and the selected norm. It builds the
 * 3D preview through the base class. The dialog's Ortgang option affects the name suffix and,
 * under EUROCODE2005 only, which Ortgang calculation is returned.
 */
using System.Text;
using ObbeNex;
using FenbeVan.BasePolygon;
using DalbeBex.Types;
using DalbeBex.Berechnung.Eurocode2005;
using DalbeBex.Berechnung.Fachregel2009;

namespace DalbeBex.Berechnung
    {
    public class CNormDachtypPultdach : CNormDachtypMitAusmittlung
        {
        public CNormDachtypDialogWertePultdach Dialog;

        public CNormDachtypPultdach()
            {
            // One object is stored in both the base field pDialog and the typed field Dialog, so
            // base-class code and this class read the same values.
            pDialog = Dialog = new CNormDachtypDialogWertePultdach();
            }

        public override string GetName()
            {
            StringBuilder Text = new StringBuilder();
            AppendText(Text, "Pultdach");
            AppendLB(Text, Dialog.m_Laenge, Dialog.m_Breite);
            AppendNeigung(Text, "DN:", Dialog.m_Neigung);

            // Normal adds no suffix; e.g. NurHtief gives the parts Pultdach, the dimensions, the
            // DN slope, then nur H(tief).
            switch (Dialog.m_OrtgangOption)
                {
                case T_PultdachOrtgangOption.NurHhoch:
                    AppendText(Text, "nur H(hoch)");
                    break;

                case T_PultdachOrtgangOption.NurHtief:
                    AppendText(Text, "nur H(tief)");
                    break;

                case T_PultdachOrtgangOption.Normal:
                    break;
                    }

            return Text.ToString();
            }

        public override T_BaseNormDachtyp GetTyp()
            {
            return T_BaseNormDachtyp.Pultdach;
            }

        /// <summary>
        /// Returns null without asserting when there is no NormDachtyp edge or no
        /// pWindsogSteildachDoc. Otherwise the checks run in order and the first matching property
        /// wins, so an edge marked both niedrige Traufe and Ortgang gets the niedrige Traufe type.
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
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("niedrige Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_PultdachNiedrigeTraufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("hohe Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_PultdachHoheTraufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Ortgang"))
                    {
                    // An option value not listed here leaves the switch and reaches the assertion
                    // below.
                    switch (Dialog.m_OrtgangOption)
                        {
                        case T_PultdachOrtgangOption.Normal:
                            return new CWindsogBerechnungsTyp_PultdachOrtgang();

                        case T_PultdachOrtgangOption.NurHhoch:
                            return new CWindsogBerechnungsTyp_PultdachOrtgangNurFhoch();

                        case T_PultdachOrtgangOption.NurHtief:
                            return new CWindsogBerechnungsTyp_PultdachOrtgangNurFtief();
                        }
                    }
                }
            else if (WindsogBerechnung.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
                {
                // Under FachRegel_2009 the Ortgang option is not consulted; one Ortgang type
                // serves all three options.
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("niedrige Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_Pultdach_Fachregel2009_NiedrigeTraufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("hohe Traufe"))
                    {
                    return new CWindsogBerechnungsTyp_Pultdach_Fachregel2009_HoheTraufe();
                    }
                if (pKantenBerechnung.pNormDachtypEdge.IstEigenschaft("Ortgang"))
                    {
                    return new CWindsogBerechnungsTyp_Pultdach_Fachregel2009_Ortgang();
                    }
                }
            // Reached when the norm matched neither branch or the edge carries none of the checked
            // property names; the call then returns null.
            CObject.ASSERT(false);
            return null;
            }

        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
            {
            // Only the first position gets the dialog slope; the other three positions get 90.
            InitAusmittlung(Dialog.m_Laenge, Dialog.m_Breite, Dialog.m_Neigung, 90, 90, 90);
            InitPolygonSet(pPolygonSet);
            return;
            }
        }
    }
