namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_ProspektBrowser 
	 * <summary> CZugangsInformation_ProspektBrowser }
	 * z.Zt. nur Nutzer/Nicht Nutzer
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_ProspektBrowser : CZugangsInformation
	{
		/* ================================================== */
		/** CZugangsInformation_ProspektBrowser.CZugangsInformation_ProspektBrowser 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_ProspektBrowser (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_ProspektBrowser)
		{
		}
	}
}
