/*
 * Wizard step for the building-opening type and, under the older standard, the roofing underlay.
 * It reads the standard from the BefArtWahl step passed to the constructor. The underlay control
 * and its help entry are shown only when that standard is FachRegel_2009, which BefArtWahl derives
 * from the Ziegel fastening type. UpdateControls applies this visibility and is re-run whenever
 * the opening type changes. CanLeave always checks the opening type, but it checks the underlay
 * only while the underlay input is active.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.AssistentBase;
using ObbeNex.Stammdaten;
using DalbeBex.Controls;
using DalbeBex.Types;

namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public class CAssistentSchritt_BerParam_GebOffen : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CGebaeudeOffenTypEingabe m_CtrlGebOffen;
        /// <summary>
        /// Shown and validated only under FachRegel_2009.
        /// </summary>
        private CDeckunterlageTypEingabe m_CtrlDeckunterlage;

        //------------------------------------------------------------------------------------
        private CAssistentSchritt_BefArtWahl m_BefArtWahl;

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachGebaeudeOffenTyp m_GebOffen
        {
            // Falls back to Unbekannt until GetContentList has created the control.
            get { return m_CtrlGebOffen != null ? m_CtrlGebOffen.m_Typ : T_WindsogSteildachGebaeudeOffenTyp.Unbekannt; }
            set
            {
                // A value set before the controls exist is dropped; a value that already matches
                // is written again, since there is no change test here.
                if (m_CtrlGebOffen != null)
                    m_CtrlGebOffen.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachDeckunterlageTyp m_Deckunterlage
        {
            // Falls back to Unbekannt before the control exists.
            get { return m_CtrlDeckunterlage != null ? m_CtrlDeckunterlage.m_Typ : T_WindsogSteildachDeckunterlageTyp.Unbekannt; }
            set
            {
                if (m_CtrlDeckunterlage != null)
                    m_CtrlDeckunterlage.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_BerParam_GebOffen(CAssistentMainPage _Parent, CAssistentSchritt_BefArtWahl _BefArtWahl)
        : base(_Parent, "Berechnungsparameter")
        {
            m_BefArtWahl = _BefArtWahl;
        }

        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            content.Add(m_CtrlGebOffen = new CGebaeudeOffenTypEingabe());
            content.Add(m_CtrlDeckunterlage = new CDeckunterlageTypEingabe());

            // Visibility is refreshed on opening-type changes; a later change of standard takes
            // effect when UpdateControls runs again.
            m_CtrlGebOffen.TypChanged += (o, e) => { UpdateControls(); };
        }

        //------------------------------------------------------------------------------------			        		
        private bool HabeDeckunterlageEingabe()
        {
            // True only for FachRegel_2009; FachRegel_2013 and Unbekannt both hide the underlay
            // input.
            return m_BefArtWahl.m_Norm == T_WindsogSteildach_Windsognorm.FachRegel_2009;
        }
     
        //------------------------------------------------------------------------------------			        		
        protected override void UpdateControls()
        {
            var visible = HabeDeckunterlageEingabe();
            m_CtrlDeckunterlage.IsVisible = visible;
            // The help entry is hidden together with the control, so help never describes an input
            // that is not shown.
            SetHelpVisibility(CHilfe_DalbeBex.Deckunterlage, visible);
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {
            // Valid opening types lie above Unbekannt up to MidrisesClosed in enum order.
            if (m_GebOffen <= T_WindsogSteildachGebaeudeOffenTyp.Unbekannt ||
                m_GebOffen > T_WindsogSteildachGebaeudeOffenTyp.MidrisesClosed)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Art der Gebäudeöffnung"));
       
            // While the underlay is hidden, any stale underlay value, even Unbekannt, does not
            // block leaving the step.
            if (HabeDeckunterlageEingabe())            
            {
                // Valid underlays lie above Unbekannt up to HighElasticity.
                if (m_Deckunterlage <= T_WindsogSteildachDeckunterlageTyp.Unbekannt ||
                    m_Deckunterlage > T_WindsogSteildachDeckunterlageTyp.HighElasticity)
                    return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Deckunterlage"));
            }
            return base.CanLeave();
        }

        //------------------------------------------------------------------------------------			        		
        protected override ObbeNex.DocView.CDlgHelpReader[] GetHelp()
        {
            // Both help entries are listed here, and UpdateControls toggles the underlay entry.
            return new ObbeNex.DocView.CDlgHelpReader[] { CHilfe_DalbeBex.Gebäudeöffnungen, CHilfe_DalbeBex.Deckunterlage };
        }
    }
}
