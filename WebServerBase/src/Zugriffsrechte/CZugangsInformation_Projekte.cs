/*
 * Projects area: the project base rights under keys with the "Projekte" prefix, with nothing
 * added.
 */
namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Projekte 
	 * <summary> CZugangsInformation_Projekte }
	 * z.Zt. als Projekte-plus interpretieren
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Projekte : CZugangsInformation_PrjBase
	{

		public CZugangsInformation_Projekte(CZugangsrechtBase _Main)
		 :base (_Main, ZugangsInformation_Rubrik_Projekte)
		{
		}
	}
}
