/*
 * Absence area: main access plus one yes/no right, default false, stored under the key
 * "Abwesenheiten" + "AbwesenheitenAlle". Only a read-only accessor exposes it.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Abwesenheiten 
	 * <summary> }
	 * für Abwesenheiten (Zuordnung HabeZugang)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Abwesenheiten : CZugangsInformation
	{
		private CZugangsInformationTupel_Bool m_PropAnzeigeFuerBeliebigeMitarbeiter;
		public System.Boolean m_HabeAnzeigeFuerBeliebigeMitarbeiter {get {return m_PropAnzeigeFuerBeliebigeMitarbeiter.m_Value;}}

		/* ================================================== */
		/** CZugangsInformation_Abwesenheiten.CZugangsInformation_Abwesenheiten 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_Abwesenheiten (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Abwesenheiten)
		{
			// Created after the main tuple, so it is second in the tuple list and in the overview.
			m_PropAnzeigeFuerBeliebigeMitarbeiter = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Abwesenheiten_FuerAlle,false);
		}
	}
}
