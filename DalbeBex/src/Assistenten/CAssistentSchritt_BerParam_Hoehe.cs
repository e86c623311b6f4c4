/*
 * Wizard step for the terrain height and the load-bearing area, each held in an input control
 * created in GetContentList with the main page passed in. After AttachTo, a geodata change is
 * cached, and the next AddContent copies its height above sea level into the height control and
 * then clears the cache. As a result each geodata item pre-fills the height once, and later manual
 * edits stay in place until new geodata arrives. CanLeave validates the height first and the load
 * area second through each control's DDX, and it returns the first failing result unchanged. Only
 * when both checks pass does the base check run.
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
using FenbeVan.Assistenten;

namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public class CAssistentSchritt_BerParam_Hoehe : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CAssistentSchritte_WindsogParameterBase m_WindsogParameter;

        /// <summary>
        /// Integer terrain height, checked against 0 to 9999 on leaving the step.
        /// </summary>
        private CGelaendehoeheEingabe m_CtrlGelaendehoehe;
        /// <summary>
        /// Holds both the kind of load area and a manually entered area value.
        /// </summary>
        private CLastEinzugsflaecheEingabe m_CtrlLastEinzugsflaeche;

        //------------------------------------------------------------------------------------	
        private CGeodatenItem_Binary CurSelGeodatenItem;

        //------------------------------------------------------------------------------------			        		
        public double m_ManuelleLasteinzugsflaeche
        {
            // Yields 0 until the control exists.
            get { return m_CtrlLastEinzugsflaeche != null ? m_CtrlLastEinzugsflaeche.m_ManuelleLasteinzugsflaeche : 0; }
            set
            {
                // Writes only when the control exists and the value actually differs.
                if (m_CtrlLastEinzugsflaeche != null &&
                    m_CtrlLastEinzugsflaeche.m_ManuelleLasteinzugsflaeche != value)
                    m_CtrlLastEinzugsflaeche.m_ManuelleLasteinzugsflaeche = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachLastEinzugsflaeche m_LasteinzugArt
        {
            // Yields Unbekannt until the control exists.
            get { return m_CtrlLastEinzugsflaeche != null ? m_CtrlLastEinzugsflaeche.m_Typ : T_WindsogSteildachLastEinzugsflaeche.Unbekannt; }
            set
            {
                if (m_CtrlLastEinzugsflaeche != null &&
                    m_CtrlLastEinzugsflaeche.m_Typ != value)
                    m_CtrlLastEinzugsflaeche.m_Typ = value;                
            }
        }

        //------------------------------------------------------------------------------------			        		
        public int m_Gelaendehoehe
        {
            // Yields 0 until the control exists; the setter below drops values set before then.
            get { return m_CtrlGelaendehoehe != null ? m_CtrlGelaendehoehe.m_Value : 0; }
            set
            {
                if (m_CtrlGelaendehoehe != null && m_CtrlGelaendehoehe.m_Value != value)
                    m_CtrlGelaendehoehe.m_Value = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_BerParam_Hoehe(CAssistentMainPage _Parent, CAssistentSchritte_WindsogParameterBase _WindsogParameter)
        : base(_Parent, "Berechnungsparameter")
        {
            m_WindsogParameter = _WindsogParameter;
        }

        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            // Both controls are built with m_Parent, the main page given to the base constructor.
            content.Add(m_CtrlGelaendehoehe = new CGelaendehoeheEingabe(m_Parent));
            content.Add(m_CtrlLastEinzugsflaeche = new CLastEinzugsflaecheEingabe(m_Parent));
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {
            // The height must lie in 0 to 9999 inclusive; a failure returns at once, so the
            // load-area check is not reached.
            var Erfolg = m_CtrlGelaendehoehe.DDX(0, 9999);
            if (!CSuccessResult.Success(Erfolg))
                return Task.FromResult(Erfolg);


            // The load-area check uses the control's own rules, with no bounds passed from here.
            Erfolg = m_CtrlLastEinzugsflaeche.DDX();
            if (!CSuccessResult.Success(Erfolg))
                return Task.FromResult(Erfolg);

            return base.CanLeave();
        }

        //------------------------------------------------------------------------------------			        		
        public void AttachTo(CAssistentSchritt_Geodaten_Binary Geodaten)
        {
            // Must be called during setup for geodata to pre-fill the height.
            Geodaten.Event_GeodatenChanged += OnGeodatenChanged;
        }

        //------------------------------------------------------------------------------------			        		
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // The base layout runs first, because m_Gelaendehoehe ignores writes while its control
            // is null.
            base.AddContent(bIsHorizontal, Parent);
            if (CurSelGeodatenItem != null)
            {
                // The geodata height is written as is; it is not range-checked until CanLeave
                // calls DDX.
                m_Gelaendehoehe = CurSelGeodatenItem.m_HoeheNN; 
                // Clearing the cache applies each item once, so re-entering the step keeps a
                // height the user edited.
                CurSelGeodatenItem = null;
            }
        }

        //------------------------------------------------------------------------------------			        		
        private void OnGeodatenChanged(object sender, CGeodatenItem_Binary Item)
        {
            // Only stores the item; it is applied at the next AddContent.
            CurSelGeodatenItem = Item;
        }

        //------------------------------------------------------------------------------------			        		
        protected override ObbeNex.DocView.CDlgHelpReader[] GetHelp()
        {
            return new ObbeNex.DocView.CDlgHelpReader[] 
            { 
                CHilfe_DalbeBex.Geländehöhe,
                CHilfe_DalbeBex.Lasteinzugsfläche
            };
        }
    }
}
