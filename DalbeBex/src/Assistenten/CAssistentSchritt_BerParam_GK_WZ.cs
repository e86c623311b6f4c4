/*
 * Wizard step for terrain category and wind zone, each backed by an input control created in
 * GetContentList. After AttachTo, geodata changes from the geodata step are cached in
 * CurSelGeodatenItem rather than applied at once. The next AddContent, after the base has laid out
 * the step, copies the cached wind zone into its control and clears the cache. As a result a
 * geodata item pre-fills the wind zone once, and later user edits stay in place until new geodata
 * arrives. CanLeave rejects either value when it is Unbekannt or beyond its last enum member.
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
    public class CAssistentSchritt_BerParam_GK_WZ : CAssistentSchritt_BaseDialog
    {
        //------------------------------------------------------------------------------------					
        private CGelaendekategorieEingabe m_CtrlGelaendekategorie;
        private CWindzoneEingabe m_CtrlWindzone;

        //------------------------------------------------------------------------------------	
        private CGeodatenItem_Binary CurSelGeodatenItem;

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachGelaendekategorieDatenTyp m_Gelaendekategorie
        {
            // Falls back to Unbekannt until GetContentList has created the control.
            get { return m_CtrlGelaendekategorie != null ? m_CtrlGelaendekategorie.m_Typ : T_WindsogSteildachGelaendekategorieDatenTyp.Unbekannt; }
            set
            {
                // Unlike the wind-zone setter, this one has no null test, so it needs the control
                // to exist.
                if (m_CtrlGelaendekategorie.m_Typ != value)
                    m_CtrlGelaendekategorie.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public T_WindsogSteildachWindzone m_Windzone
        {
            get { return m_CtrlWindzone != null ? m_CtrlWindzone.m_Typ : T_WindsogSteildachWindzone.Unbekannt; }
            set
            {
                // A value set before the control exists is dropped silently.
                if (m_CtrlWindzone != null && m_CtrlWindzone.m_Typ != value)
                    m_CtrlWindzone.m_Typ = value;
            }
        }

        //------------------------------------------------------------------------------------			        		
        public CAssistentSchritt_BerParam_GK_WZ(CAssistentMainPage _Parent)
        : base(_Parent, "Berechnungsparameter")
        {          
        }

        //------------------------------------------------------------------------------------			        		
        protected override void GetContentList(List<CDialogFrame> content)
        {
            content.Add(m_CtrlGelaendekategorie = new CGelaendekategorieEingabe());
            content.Add(m_CtrlWindzone = new CWindzoneEingabe());
        }

        //------------------------------------------------------------------------------------			        		
        public override Task<CSuccessResult> CanLeave()
        {

            // Valid zones lie above Unbekannt up to W4 in enum order; anything else blocks leaving
            // the step.
            if (m_Windzone <= T_WindsogSteildachWindzone.Unbekannt ||
                m_Windzone > T_WindsogSteildachWindzone.W4)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Windzone"));
            // Same span rule for the terrain category, whose last valid member is OffeneSee.
            if (m_Gelaendekategorie <= T_WindsogSteildachGelaendekategorieDatenTyp.Unbekannt ||
                m_Gelaendekategorie > T_WindsogSteildachGelaendekategorieDatenTyp.OffeneSee)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Geländekategorie"));

            return base.CanLeave();
        }

        //------------------------------------------------------------------------------------			        		
        public void AttachTo(CAssistentSchritt_Geodaten_Binary Geodaten)
        {
            // Must be called during setup for geodata changes to reach this step at all.
            Geodaten.Event_GeodatenChanged += OnGeodatenChanged;
        }

        //------------------------------------------------------------------------------------			        		
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // The base layout runs first, so the cached wind zone is written afterwards;
            // m_Windzone would drop it while the control is still null.
            base.AddContent(bIsHorizontal, Parent);
            if(CurSelGeodatenItem != null)
            {
                // The geodata wind zone is cast straight to the enum, so its numeric values must
                // match the enum's members.
                m_Windzone = (T_WindsogSteildachWindzone)CurSelGeodatenItem.m_Windzone;
                // Clearing the cache applies each geodata item once, so re-entering the step does
                // not overwrite a wind zone the user changed afterwards.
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
            // Help is offered for both inputs on this step.
            return new ObbeNex.DocView.CDlgHelpReader[] { CHilfe_DalbeBex.Geländekategorie, CHilfe_DalbeBex.Windzone };
        }
    }
}
