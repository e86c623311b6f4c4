namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_InterneMail 
	 * <summary> CZugangsInformation_InterneMail }
	 * für interne Mails
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_InterneMail : CZugangsInformation
	{
		/* ================================================== */
		/** CZugangsInformation_InterneMail.CZugangsInformation_InterneMail 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_InterneMail (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_InterneMail)
		{
		}
	}
}
