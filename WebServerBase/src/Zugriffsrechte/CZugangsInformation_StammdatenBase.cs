/*
 * Base for master data areas: after the main flag it adds change, delete and create rights, each
 * default false, readable through read-only accessors. Derived areas pass their own name pair, so
 * keys become e.g. "KundenAendern" or "PostenLoeschen".
 */
using ObbeNex.Base;

namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_StammdatenBase 
	 * <summary> CZugangsInformation_StammdatenBase }
	 * Basis für Zugangsinformationen für Tabellen-Stammdaten
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_StammdatenBase : CZugangsInformation
	{
		public CZugangsInformationTupel_Bool m_PropAendern;
		public CZugangsInformationTupel_Bool m_PropLoeschen;
		public CZugangsInformationTupel_Bool m_PropNeuanlage;

		public System.Boolean m_HabeAendernZugang { get { return m_PropAendern.m_Value; } }
		public System.Boolean m_HabeLoeschenZugang { get { return m_PropLoeschen.m_Value; } }
		public System.Boolean m_HabeNeuanlageZugang { get { return m_PropNeuanlage.m_Value; } }

		/* ================================================== */
		/** CZugangsInformation_StammdatenBase.CZugangsInformation_StammdatenBase 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation_StammdatenBase (CZugangsrechtBase _Main, CInternalExternalName _Rubrik)
			: base (_Main, _Rubrik)
		{
			// List order after the main flag: change, delete, create; areas derived from this one
			// append their own tuples after these three.
			m_PropAendern = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Element_Aendern, false);
			m_PropLoeschen = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Element_Loeschen, false);
			m_PropNeuanlage = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Element_Neuanlage, false);
		}
	}
}
