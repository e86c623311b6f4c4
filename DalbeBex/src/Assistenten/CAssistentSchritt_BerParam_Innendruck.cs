/*
 * Wizard step for the side that dominates the internal pressure, together with two values shown as
 * LUV and Gesamt, all held by a single input control. It is shown only when the building counts as
 * open. That decision comes from CGebaeudeOffenTypEingabe.IstGebaeudeOffen, which receives the
 * standard from the BefArtWahl step and the opening type and underlay from the GebOffen step. Both
 * steps are passed in at construction, so they must be built before this one. CanLeave accepts the
 * step only after the control's DDX succeeds, and then it defers to the base check.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.AssistentBase;
using ObbeNex.Stammdaten;
using DalbeBex.Base;
using DalbeBex.Controls;
using DalbeBex.Types;

namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public class CAssistentSchritt_BerParam_Innendruck : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CDominanteSeiteInnendruckEingabe m_CtrlDomSeite;

        //------------------------------------------------------------------------------------	
        private CAssistentSchritt_BerParam_GebOffen m_GebOffenWahl;
        /// <summary>
        /// Both referenced steps feed the openness test and must not be null when visibility is
        /// asked.
        /// </summary>
        private CAssistentSchritt_BefArtWahl m_BefArtWahl;

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachDominanteSeiteInnendruck m_DominanteSeite
        {
            // Falls back to Unbekannt until the control exists.
            get { return m_CtrlDomSeite != null ? m_CtrlDomSeite.m_Typ : T_WindsogSteildachDominanteSeiteInnendruck.Unbekannt; }
            set
            {
                // Writes whenever the control exists, with no change test; values set earlier are
                // dropped.
                if (m_CtrlDomSeite != null)
                    m_CtrlDomSeite.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public double m_LUV
        {
            // Yields 0 before the control exists.
            get { return m_CtrlDomSeite != null ? m_CtrlDomSeite.m_LUV : 0; }
            set
            {
                if (m_CtrlDomSeite != null)
                    m_CtrlDomSeite.m_LUV = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public double m_Gesamt
        {
            // Yields 0 before the control exists.
            get { return m_CtrlDomSeite != null ? m_CtrlDomSeite.m_Gesamt : 0; }
            set
            {
                if (m_CtrlDomSeite != null)
                    m_CtrlDomSeite.m_Gesamt = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_BerParam_Innendruck(CAssistentMainPage _Parent, CAssistentSchritt_BefArtWahl _BefArtWahl, CAssistentSchritt_BerParam_GebOffen _GebOffenWahl)
        : base(_Parent, "Berechnungsparameter")
        {
            m_BefArtWahl = _BefArtWahl;
            m_GebOffenWahl = _GebOffenWahl;
        }

        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            // Built with m_Parent, the main page given to the base constructor.
            content.Add(m_CtrlDomSeite = new CDominanteSeiteInnendruckEingabe(m_Parent));
        }

        //------------------------------------------------------------------------------------			        		
        private bool HabeDominanteSeiteEingabe()
        {
            // Visibility follows the other steps' current values, so changing the standard,
            // opening type or underlay can show or hide this step.
            return CGebaeudeOffenTypEingabe.IstGebaeudeOffen(m_BefArtWahl.m_Norm, m_GebOffenWahl.m_GebOffen, m_GebOffenWahl.m_Deckunterlage);
        }

        //------------------------------------------------------------------------------------			        		
        public override bool IsVisible()
        {
            // A hidden step asks for no internal-pressure input.
            return HabeDominanteSeiteEingabe();
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {
            // Returns the control's failing result unchanged, so its message reaches the user as
            // is.
            var Erfolg = m_CtrlDomSeite.DDX();
            if (!CSuccessResult.Success(Erfolg))
                return Task.FromResult(Erfolg); 

            return base.CanLeave();
        }

        //------------------------------------------------------------------------------------			        		
        protected override ObbeNex.DocView.CDlgHelpReader[] GetHelp()
        {
            return new ObbeNex.DocView.CDlgHelpReader[] { CHilfe_DalbeBex.DominanteSeite };
        }
    }
}
