/*
 * Site planner area adds two yes/no display rights after the main flag, both default false and
 * keyed with the "BstPlaner" prefix, e.g. "BstPlanerBstPlanerOhneZuordnung". Their accessors are
 * private, so outside code sees them only through the overview and the XML.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_BstPlaner 
	 * <summary> CZugangsInformation_BstPlaner }
	 * als Bst-Zusatzinformationen: welche MA und sonstige Zugänge...
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_BstPlaner : CZugangsInformation
	{
		/// <summary>
		/// Held only for registration and access through the private accessors below.
		/// </summary>
		private CZugangsInformationTupel_Bool m_PropAnzeigeOhneZuordnung;
		private CZugangsInformationTupel_Bool m_PropAnzeigeAndererMitarbeiter;
		private System.Boolean m_HabeAnzeigeOhneZuordnung { get { return m_PropAnzeigeOhneZuordnung.m_Value; } }
		private System.Boolean m_HabeAnzeigeAndererMitarbeiter { get { return m_PropAnzeigeAndererMitarbeiter.m_Value; } }
		
		/* ================================================== */
		/** CZugangsInformation_BstPlaner.CZugangsInformation_BstPlaner 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_BstPlaner (CZugangsrechtBase _Main)
				:base (_Main, ZugangsInformation_Rubrik_BstPlaner)
		{
			// Construction order sets the list order: main flag, then "ohne Zuordnung", then
			// "anderer Mitarbeiter".
			m_PropAnzeigeOhneZuordnung = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_BstPlaner_OhneZuordnung, false);
			m_PropAnzeigeAndererMitarbeiter = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_BstPlaner_AndererMitarbeiter, false);
		}
	}
}
