/*
 * Time sheet area adds four yes/no rights, all default false: entry for other staff, extended
 * entry, GPS capture and choice of all sites. Values are read through read-only accessors; keys
 * carry the "StdZettel" prefix, e.g. "StdZettelStdZettelFuerAlle".
 */
using ObbeNex.Base;


namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StdZettel 
	 * <summary> CZugangsInformation_StdZettel }
	 * für Repräsentation der Zugangsrechte für den Stundenzettel,
	 * enthält das Recht zur Eingabe für andere Mitarbeiter
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StdZettel : CZugangsInformation
	{
		/// <summary>
		/// Fields are declared in a different order from their construction; the list, and with it
		/// the overview and XML, follows the constructor.
		/// </summary>
		private CZugangsInformationTupel_Bool m_PropEingabeFuerBeliebigeMitarbeiter;

		private CZugangsInformationTupel_Bool m_PropGPSZeitstempelOption;
		private CZugangsInformationTupel_Bool m_PropErweiterteEingabe;
		private CZugangsInformationTupel_Bool m_PropAlleBaustellen;

		public System.Boolean m_HabeEingabeFuerBeliebigeMitarbeiter { get { return m_PropEingabeFuerBeliebigeMitarbeiter.m_Value; } }
		public System.Boolean m_GPSLocalisierungErmoeglichen { get { return m_PropGPSZeitstempelOption.m_Value; } }
		public System.Boolean m_HabeErweiterteEingabe { get { return m_PropErweiterteEingabe.m_Value; } }
		public System.Boolean m_HabeAlleBaustellenZugriff { get { return m_PropAlleBaustellen.m_Value; } }

		/* ================================================== */
		/** CZugangsInformation_StdZettel.CZugangsInformation_StdZettel 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_StdZettel (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_StdZettel)
		{
			// Resulting tuple order: main flag, entry for others, extended entry, GPS option, all
			// sites.
			m_PropEingabeFuerBeliebigeMitarbeiter = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_StdZettel_EingabeBeliebig, false);
			m_PropErweiterteEingabe = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_StdZettel_ErweiterteEingabe, false);
			m_PropGPSZeitstempelOption = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_StdZettel_GPSOption, false);
			m_PropAlleBaustellen = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_StdZettel_AlleBaustellen, false);
		}
	}
}
