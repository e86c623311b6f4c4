namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StammdatenPosten 
	 * <summary> CZugangsInformation_StammdatenPosten }
	 * für Postenstammdaten
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StammdatenPosten : CZugangsInformation_StammdatenBase
	{
		/* ================================================== */
		/** CZugangsInformation_StammdatenPosten.CZugangsInformation_StammdatenPosten 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_StammdatenPosten (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Posten)
		{
		}
	}
}
