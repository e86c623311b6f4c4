/*
 * Appointments area built on the master data rights: after change, delete and create it adds move,
 * duplicate, and display of unassigned appointments or those of other users. All of these default
 * to false and are read through read-only accessors.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Termine 
	 * <summary> CZugangsInformation_Termine }
	 * für Information Termine verschmieben / duplizieren, anzeige
	 * ohne Zuordnung bzw anderer Nutzer zulässig
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Termine : CZugangsInformation_StammdatenBase
	{
		/// <summary>
		/// These four are appended after the three inherited master data tuples, because the base
		/// constructor has already registered those.
		/// </summary>
		private CZugangsInformationTupel_Bool m_PropVerschieben;
		private CZugangsInformationTupel_Bool m_PropDuplizieren;
		private CZugangsInformationTupel_Bool m_PropTermineOhneZuordnung;
		private CZugangsInformationTupel_Bool m_PropTermineAndererNutzer;

		public System.Boolean m_HabeVerschiebenZugang {get{return m_PropVerschieben.m_Value;} }
		public System.Boolean m_HabeDuplizierenZugang {get{return m_PropDuplizieren.m_Value;} }
		public System.Boolean m_HabeTermineOhneZuordnung {get{return m_PropTermineOhneZuordnung.m_Value;} }
		public System.Boolean m_HabeTermineAndererNutzer {get{return m_PropTermineAndererNutzer.m_Value;} }

		/* ================================================== */
		/** CZugangsInformation_Termine.CZugangsInformation_Termine 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_Termine (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Termine)
		{
			// Final list order: main, change, delete, create, move, duplicate, without assignment,
			// other user; InitFrom between appointment records relies on this order.
			m_PropVerschieben = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Element_Verschieben, false);
			m_PropDuplizieren = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Element_Duplizieren, false);
			m_PropTermineOhneZuordnung = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Termine_OhneZuordnung, false);
			m_PropTermineAndererNutzer = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Termine_AndererNutzer, false);
		}
	}
}
