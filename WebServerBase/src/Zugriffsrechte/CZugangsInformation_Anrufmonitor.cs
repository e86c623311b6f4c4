namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Anrufmonitor 
	 * <summary> CZugangsInformation_Anrufmonitor }
	 * für Anrufmonitor (Zuordnung HabeZugang)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Anrufmonitor : CZugangsInformation
	{
		/* ================================================== */
		/** CZugangsInformation_Anrufmonitor.CZugangsInformation_Anrufmonitor 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_Anrufmonitor (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Anrufmonitor)
		{
		}
	}
}
