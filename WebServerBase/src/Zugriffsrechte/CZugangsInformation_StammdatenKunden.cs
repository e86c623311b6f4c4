/*
 * Customer master data: the master data rights under the "Kunden" prefix, plus a derived photo
 * documentation right.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StammdatenKunden 
	 * <summary> CZugangsInformation_StammdatenKunden }
	 * für Kundenstammdaten
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StammdatenKunden : CZugangsInformation_StammdatenBase
	{
		/// <summary>
		/// True only when both main access and the change right are set; either false gives false.
		/// </summary>
		public System.Boolean m_HabeZugangFotodokumentation {get {return m_MainZugang && m_HabeAendernZugang;} }

		public CZugangsInformation_StammdatenKunden (CZugangsrechtBase _Main)
			: base (_Main, ZugangsInformation_Rubrik_Kunden)
		{
		}
	}
}
