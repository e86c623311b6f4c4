namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StdZettelGesamtanzeige 
	 * <summary> CZugangsInformation_StdZettelGesamtanzeige }
	 * als Information für die Gesamtansicht des Stundenzettels.
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StdZettelGesamtanzeige : CZugangsInformation
	{

		/* ================================================== */
		/** CZugangsInformation_StdZettelGesamtanzeige.CZugangsInformation_StdZettelGesamtanzeige 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_StdZettelGesamtanzeige(CZugangsrechtBase _Main)
		 :base (_Main, ZugangsInformation_Rubrik_StdZettelGesamtanzeige)
		{
		}
	}
}
