/*
 * Wizard value step for the parapet height in metres, with a range of 0 to 4.50. It is shown only
 * for flat roofs, as decided by the shared wind-suction parameters. The input helper reads and
 * writes m_AttikaHoehe through lambdas, and the value 0 is paired with the text keine.
 */
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.AssistentBase;
using ObbeNex.Stammdaten;
using FenbeVan.Assistenten;


namespace DalbeBex.Assistenten
{
    //--------------------------------------------------------------------------------------
    public class CAssistentSchritt_DachValue_Attikahoehe : CAssistentSchritt_WindsogValueBase
    {
        /// <summary>
        /// Stays 0 until the user enters a height; 0 is also the value labelled keine.
        /// </summary>
        public double m_AttikaHoehe = 0;

        public CAssistentSchritt_DachValue_Attikahoehe(CAssistentMainPage _Parent, CAssistentSchritte_WindsogParameterBase _WindsogParameter)
            : base(_Parent, _WindsogParameter)
        {
        }

        //---------------------------------------------------------------------
        protected override CValueEingabeAssistentHelper CreateValueItem()
        {
            var temp = new CValueEingabeAssistentHelper(
                "Attikahöhe",
                "Höhe",
                "m",
                0,
                4.50,
                v => { m_AttikaHoehe = v; },
                () => { return m_AttikaHoehe; },
                CValueEingabeAssistentHelper.CreateVorschauAttikahoeheEingabe());
            // Links the text keine to the value 0, the lower bound of the range.
            temp.SetSupportLochText("keine", 0);
            return temp;
        }

        //---------------------------------------------------------------------
        public override bool IsVisible()
        {
            // On any roof other than a flat roof this step is skipped.
            return IstFlachdach();
        }
    }
}
