/*
 * Wizard value step for the top-chord spacing in millimetres, with a range of 50 to 9999 and no
 * decimal places. It is shown only when the Tragdecke step is itself visible and has Trapezblech
 * selected. That step is visible only for the BahnBef fastening type, so both conditions must hold
 * together. The input helper reads and writes m_Obergurtabstand through lambdas.
 */
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.AssistentBase;
using ObbeNex.Stammdaten;
using FenbeVan.Assistenten;
using DalbeBex.Types;


namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public class CAssistentSchritt_DachValue_ObergurtAbstand : CAssistentSchritt_WindsogValueBase
    {
        /// <summary>
        /// Starts at 0, which lies below the allowed minimum of 50 until the user enters a value.
        /// </summary>
        public int m_Obergurtabstand = 0;

        public CAssistentSchritt_DachValue_ObergurtAbstand(CAssistentMainPage _Parent, CAssistentSchritte_WindsogParameterBase _WindsogParameter)
            : base(_Parent, _WindsogParameter)
        {
        }

        //---------------------------------------------------------------------
        protected override CValueEingabeAssistentHelper CreateValueItem()
        {
            return new CValueEingabeAssistentHelper(
                "Obergurt",
                "Abstand",
                "mm",
                50,
                9999,
                v => { m_Obergurtabstand = (int)v; },
                () => { return m_Obergurtabstand; },
                CValueEingabeAssistentHelper.CreateVorschauObergurtEingabe());
        }

        //---------------------------------------------------------------------
        protected override int AnzahlNachkommastellen()
        {
            // Zero decimals, matching the integer field.
            return 0;
        }

        //---------------------------------------------------------------------
        public override bool IsVisible()
        {
            // Checking IsVisible first ignores a Trapezblech choice left over in a Tragdecke step
            // that is now hidden, for example after switching away from BahnBef.
            return m_WindsogParameter.m_AssistentSchritt_Tragdecke.IsVisible() &&
                   m_WindsogParameter.m_AssistentSchritt_Tragdecke.m_Tragdecke == T_WindsogSteildachTragdeckeArt.Trapezblech;
        }
    }
}
