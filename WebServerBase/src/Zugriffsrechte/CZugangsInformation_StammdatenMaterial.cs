namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StammdatenMaterial 
	 * <summary> CZugangsInformation_StammdatenMaterial }
	 * für Materialstammdaten
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StammdatenMaterial : CZugangsInformation_StammdatenBase
	{
		/* ================================================== */
		/** CZugangsInformation_StammdatenMaterial.CZugangsInformation_StammdatenMaterial 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_StammdatenMaterial (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Material)
		{
		}
	}
}
