using ObbeNex.Data;

namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_BearbeiterInfos 
	 * <summary> CZugangsInformation_BearbeiterInfos }
	 * als Zusatzinformationen für andere Gruppen, enthalten die gerade darüber...
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_BearbeiterInfos : CZugangsInformationBase
	{
		/// <summary>
		/// This class extends CZugangsInformationBase, so it has no main switch and its overview
		/// lists both strings directly.
		/// </summary>
		public CZugangsInformationTupel_String m_PropBearbeiter;
		public CZugangsInformationTupel_String m_PropNutzer;

		public CZugangsInformation_BearbeiterInfos(CZugangsrechtBase _Main)
		 :base (_Main, ZugangsInformation_BearbeiterInfos_Rubrik)
		{
			// Registration order gives Bearbeiter index 0 and Nutzer index 1 for InitFrom.
			m_PropBearbeiter = new CZugangsInformationTupel_String (_Main, this, ZugangsInformation_Bearbeiter);
			m_PropNutzer = new CZugangsInformationTupel_String (_Main, this, ZugangsInformation_Nutzer);
		}

		/// <remarks> MV for tuple m_PropBearbeiter</remarks>
		public System.String m_Bearbeiter {get {return m_PropBearbeiter.m_Value;} set {m_PropBearbeiter.m_Value = value;}}
		/// <remarks> MV for tuple m_PropNutzer</remarks>
		public System.String m_Nutzer {get {return m_PropNutzer.m_Value;} set {m_PropNutzer.m_Value = value;}}
	}
}
