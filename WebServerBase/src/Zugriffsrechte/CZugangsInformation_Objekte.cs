/*
 * Objects area: the same main access plus notes and document display rights as projects, stored
 * under keys with the "Objekte" prefix.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Objekte 
	 * <summary> CZugangsInformation_Objekte }
	 * für Objekte
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Objekte : CZugangsInformation_PrjBase
	{

		public CZugangsInformation_Objekte(CZugangsrechtBase _Main)
		 :base (_Main, ZugangsInformation_Rubrik_Objekte)
		{
		}
	}
}
