/*
 * Wizard step that lists tile and clip master data and asks the user to pick one combination. The
 * master data object is created lazily in GetStammdaten, and GetDataArray returns null until that
 * has happened. Each selection is passed to the base handling and then raised as Event_Changed for
 * other steps. The step is visible only when BefArtWahl has Ziegel selected. CanLeave requires a
 * selection and returns OK directly without calling the base check.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.AssistentBase;
using ObbeNex.DataTemplates;
using DalbeBex.Stammdaten;
using DalbeBex.Types;

namespace DalbeBex.Assistenten
{
    //------------------------------------------------------------------------------------			        		        
    public class CAssistentSchritt_ZiegelKlammerItemWahl : CAssistentSchritt_StammdatenListWahl<CWindsogSteildachZiegel>
    {
        /// <summary>
        /// Null until GetStammdaten first runs; after that it holds the loaded list.
        /// </summary>
        private CStammdaten_Ziegel m_ZiegelKlammerArray;

        private CAssistentSchritt_BefArtWahl m_BefArtWahl;

        //------------------------------------------------------------------------------------						
        public event EventHandler<CWindsogSteildachZiegel> Event_Changed;

        //------------------------------------------------------------------------------------						
        public CAssistentSchritt_ZiegelKlammerItemWahl(CAssistentMainPage _Parent, CAssistentSchritt_BefArtWahl _BefArtWahl) :
            base(_Parent, "Ziegel-/Klammer")
        {
            m_BefArtWahl = _BefArtWahl;
        }

        //------------------------------------------------------------------------------------						
        protected override List<CWindsogSteildachZiegel> GetDataArray()
        {
            // Before the master data has been requested, this reports no list rather than an empty
            // one.
            if (m_ZiegelKlammerArray == null)
                return null;
            return m_ZiegelKlammerArray.m_ItemArray;
        }

        //------------------------------------------------------------------------------------						
        protected override ObbeNex.DocView.IStammdatenBase GetStammdaten()
        {
            if (m_ZiegelKlammerArray == null)
            {
                // Created once and reused on later calls.
                m_ZiegelKlammerArray = new CStammdaten_Ziegel();
            }
            return m_ZiegelKlammerArray;
        }

        //------------------------------------------------------------------------------------						
        public override Task<CSuccessResult> CanLeave()
        {
            if (GetSelectedItem() == null)
                return Task.FromResult(CSuccessResult.Fehler("Bitte wählen Sie eine Ziegel-/Klammer-Kombination"));

            // Returns OK directly, so no base-class check applies to this step.
            return Task.FromResult(CSuccessResult.OK());
        }

        //------------------------------------------------------------------------------------						
        protected override DataTemplate CreateDataTemplate()
        {
            // Each row shows the entry's m_ListItem property as plain text.
            return DataTemplate_SimpleText.Create("m_ListItem");
        }

        //------------------------------------------------------------------------------------						
        protected override void OnItemSelected(CWindsogSteildachZiegel Item)
        {
            // Base handling runs first, so handlers of the event see the selection already
            // recorded.
            base.OnItemSelected(Item);
            Event_Changed?.Invoke(this, Item);
        }

        //------------------------------------------------------------------------------------						
        public override bool IsVisible()
        {
            // For any other fastening type, Unbekannt included, the step is skipped.
            return m_BefArtWahl.m_BefArt == T_WindsogSteildachBefestigungsArt.Ziegel;
        }
    }
}
