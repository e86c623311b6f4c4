/*
 * Wizard step for choosing the supporting deck, held in a single input control. It is shown only
 * when the BefArtWahl step has BahnBef selected. CanLeave accepts only deck types from First
 * through Last before deferring to the base check. The ObergurtAbstand step reads both this step's
 * visibility and its m_Tragdecke to decide whether to ask for the top-chord spacing.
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
    public class CAssistentSchritt_Tragdecke : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CTragdeckeEingabe m_CtrlTragdecke;
        /// <summary>
        /// Supplies the fastening type that decides this step's visibility.
        /// </summary>
        private CAssistentSchritt_BefArtWahl m_AssistentSchritt_BefArtWahl;

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachTragdeckeArt m_Tragdecke
        {
            // Falls back to Unbekannt until GetContentList has created the control.
            get { return m_CtrlTragdecke != null ? m_CtrlTragdecke.m_Typ : T_WindsogSteildachTragdeckeArt.Unbekannt; }
            set
            {
                // Writes only on a real change, with no null test, so the control must already
                // exist.
                if (m_CtrlTragdecke.m_Typ != value)
                    m_CtrlTragdecke.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_Tragdecke(CAssistentMainPage _Parent, CAssistentSchritt_BefArtWahl _AssistentSchritt_BefArtWahl)
        : base(_Parent, "Tragdecke")
        {
            m_AssistentSchritt_BefArtWahl = _AssistentSchritt_BefArtWahl;
        }

        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            // The field and the content list share this instance.
            content.Add(m_CtrlTragdecke = new CTragdeckeEingabe());
        }

        //------------------------------------------------------------------------------------			        		
        public override bool IsVisible()
        {
            // For every fastening type other than BahnBef the step is hidden, and steps that
            // depend on it treat its deck value as not applying.
            return m_AssistentSchritt_BefArtWahl.m_BefArt == T_WindsogSteildachBefestigungsArt.BahnBef;
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {
            // Accepts only First through Last, relying on the enum order.
            if (m_Tragdecke < T_WindsogSteildachTragdeckeArt.First ||
                m_Tragdecke > T_WindsogSteildachTragdeckeArt.Last)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Tragdecke"));

            // The base check runs only when the deck type is valid.
            return base.CanLeave();
        }

    }
}
