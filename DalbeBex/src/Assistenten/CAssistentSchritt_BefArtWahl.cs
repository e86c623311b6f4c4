/*
 * Wizard step where the user picks the fastening type, the calculation standard and the number of
 * areas, each held by its own input control built in GetContentList. The public properties read
 * and write straight through to those controls, and the getters fall back to Unbekannt or 4 until
 * the controls exist. A change of fastening type runs UpdateControls, which derives the standard
 * from it. CanLeave checks that both choices lie inside their enum spans before the base check
 * runs. Other steps read m_BefArt and m_Norm to decide their own visibility and inputs.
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
    public class CAssistentSchritt_BefArtWahl : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CEindeckungsartEingabe m_CtrlEindeckungsart;
        private CBerechnungsgrundlageEingabe m_CtrlBerechnungsgrundlage;
        private CBereichsoptimierungEingabe m_CtrlBereichsoptimierung;

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildach_Windsognorm m_Norm
        {
            // Both controls are created together in GetContentList, so the null test on the
            // fastening-type control covers this one as well; before that the getter yields
            // Unbekannt.
            get { return m_CtrlEindeckungsart != null ? m_CtrlBerechnungsgrundlage.m_Typ : T_WindsogSteildach_Windsognorm.Unbekannt; }
            set {
                // Writes only on a real change, and dereferences the control without a null test,
                // so GetContentList must have run first.
                if (m_CtrlBerechnungsgrundlage.m_Typ != value)
                    m_CtrlBerechnungsgrundlage.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachBefestigungsArt m_BefArt
        {
            get { return m_CtrlEindeckungsart != null ? m_CtrlEindeckungsart.m_Typ : T_WindsogSteildachBefestigungsArt.Unbekannt; }
            set {
                if (m_CtrlEindeckungsart.m_Typ != value)
                    m_CtrlEindeckungsart.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public int m_AnzahlBereiche
        {
            // 4 is the count reported while the control does not yet exist.
            get { return m_CtrlBereichsoptimierung != null ? m_CtrlBereichsoptimierung.m_AnzahlBereiche : 4; }
            set {
                if (m_CtrlBereichsoptimierung.m_AnzahlBereiche != value)
                    m_CtrlBereichsoptimierung.m_AnzahlBereiche = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_BefArtWahl(CAssistentMainPage _Parent)
        : base(_Parent, "Eindeckungsart / Norm")
        {
        }
        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            // Assigning inside Add keeps each field and the dialog content list pointing at the
            // same control instance.
            content.Add(m_CtrlEindeckungsart = new CEindeckungsartEingabe());
            content.Add(m_CtrlBerechnungsgrundlage = new CBerechnungsgrundlageEingabe());
            content.Add(m_CtrlBereichsoptimierung = new CBereichsoptimierungEingabe());

            // Only the fastening-type control is wired here, and a change in it re-derives the
            // standard through UpdateControls.
            m_CtrlEindeckungsart.TypChanged += (o, e) => { UpdateControls(); };
        }

        //------------------------------------------------------------------------------------			        		
        protected override void UpdateControls()
        {
            // The standard follows the fastening type and overwrites whatever the standard control
            // held: Ziegel gives FachRegel_2009, and any other type, Unbekannt included, gives
            // FachRegel_2013. For example, switching from Ziegel to Metalldeckung sets
            // FachRegel_2013.
            m_CtrlBerechnungsgrundlage.m_Typ = (m_BefArt == T_WindsogSteildachBefestigungsArt.Ziegel) ?
                T_WindsogSteildach_Windsognorm.FachRegel_2009 : T_WindsogSteildach_Windsognorm.FachRegel_2013;           
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {
            // Accepts only types from BahnBef through Prefa by enum order, so Unbekannt and any
            // value outside that span are rejected.
            if (m_BefArt < T_WindsogSteildachBefestigungsArt.BahnBef ||
                m_BefArt > T_WindsogSteildachBefestigungsArt.Prefa)            
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Befestigungsart"));                            
            // Same span test for the standard, which after UpdateControls holds one of the two
            // bounds.
            if (m_Norm < T_WindsogSteildach_Windsognorm.FachRegel_2009 || 
                m_Norm > T_WindsogSteildach_Windsognorm.FachRegel_2013)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Norm"));      
            // The base step's own check decides only after both local checks pass.
            return base.CanLeave();       
        }

        //------------------------------------------------------------------------------------			        		
        protected override ObbeNex.DocView.CDlgHelpReader[] GetHelp()
        {
            // Help covers the standard and area-optimisation inputs.
            return new ObbeNex.DocView.CDlgHelpReader[] { CHilfe_DalbeBex.Berechnungsgrundlage, CHilfe_DalbeBex.Bereichsoptimierung };                
        }
    }
}
