/*
 * Defines two access areas: Wartungen reuses the project base with its own category, and Zeitliste
 * adds a yes/no setting for showing entries of any employee. Both are built with the owning
 * permission set passed in.
 */
using WebServerBase.WebServerDataXml;

namespace WebServerBase.Zugriffsrechte
{
    public class CZugangsInformation_Wartungen : CZugangsInformation_PrjBase
    {
        public CZugangsInformation_Wartungen(CZugangsrechtBase _Main)
            : base(_Main, ZugangsInformation_Rubrik_Wartungen)
        {
        }


    }

    public class CZugangsInformation_Zeitliste : CZugangsInformation
    {
        /// <summary>
        /// Tuple stored with the owning permission set; it defaults to false and is exposed
        /// read-only.
        /// </summary>
        private CZugangsInformationTupel_Bool m_PropAnzeigeFuerBeliebigeMitarbeiter;
        public bool m_HabeAnzeigeFuerBeliebigeMitarbeiter { get { return m_PropAnzeigeFuerBeliebigeMitarbeiter.m_Value; } }


        public CZugangsInformation_Zeitliste(CZugangsrechtBase _Main)
            : base(_Main, CZugangsInformationBase.ZugangsInformation_Rubrik_Zeitliste)
        {
            // Passes both the main set and this area so the value is linked to this category under
            // the "FuerAlle" key constant.
            m_PropAnzeigeFuerBeliebigeMitarbeiter = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_Zeitliste_FuerAlle, false);
        }
    }
}
