/*
 * Builds a wizard step that takes the Traufhöhe in metres, keeps it in a public field, and shows a
 * Flachdach or Steildach preview.
 */
namespace FenbeVan.Assistenten
{
    using ObbeNex.AssistentBase;
    using DalbeBex.Assistenten;

    using ObbeNex;




    public class CAssistentSchritt_DachValue_Traufhoehe : CAssistentSchritt_WindsogValueBase
    {
        /// <summary>
        /// Written by the setter delegate and read by the getter delegate in CreateValueItem.
        /// </summary>
        public double m_TraufHoehe;
        public CAssistentSchritt_DachValue_Traufhoehe(CAssistentMainPage _Parent,
                CAssistentSchritte_WindsogParameterBase _WindsogParameter)
            : base(_Parent, _WindsogParameter)
        {
        }

        protected override CValueEingabeAssistentHelper CreateValueItem()
        {
            // Passes the range 0.1 to 999.0. IstFlachdach() is evaluated once, when the item is
            // created, to choose the preview.
            return new CValueEingabeAssistentHelper(
                "Traufhöhe",
                "Höhe",
                "m",
                0.1, 999.0,
                v => m_TraufHoehe = v,
                () => { return m_TraufHoehe; },
                IstFlachdach() ?
                CValueEingabeAssistentHelper.CreateVorschauTraufhoeheEingabe_Flachdach()
                : CValueEingabeAssistentHelper.CreateVorschauTraufhoeheEingabe_Steildach()
                );
        }
    }
}
