/*
 * Shared rights for projects, objects and maintenance: the main flag plus three yes/no tuples, all
 * default false, for changing notes and for seeing documents without assignment or of other staff.
 * Each derived area passes its own name pair, so the keys differ per area, e.g. "ProjekteNotizen"
 * and "ObjekteNotizen".
 */
using System;
using ObbeNex.Base;
using ObbeNex.Data;

namespace WebServerBase.Zugriffsrechte
{
	/**<summary> CZugangsInformation_PrjBase }
	 * Repräsentation der Zugangsrechte für
	 * Projekte, Objekte und Wartungen
	 * </summary>
	 */
	public class CZugangsInformation_PrjBase : CZugangsInformation
	{
		private CZugangsInformationTupel_Bool m_PropDarfNotizenAendern;
		private CZugangsInformationTupel_Bool m_PropHabeZugangDokOhneZuteilung;
		private CZugangsInformationTupel_Bool m_PropHabeZugangDokAndererMitarbeiter;

		public System.Boolean m_DarfNotizenAendern {get {return m_PropDarfNotizenAendern.m_Value;}}
		public System.Boolean m_HabeZugangDokOhneZuteilung {get {return m_PropHabeZugangDokOhneZuteilung.m_Value;}}
		public System.Boolean m_HabeZugangDokAndererMitarbeiter {get {return m_PropHabeZugangDokAndererMitarbeiter.m_Value;}}

		public CZugangsInformation_PrjBase(CZugangsrechtBase _Main, ObbeNex.Base.CInternalExternalName _Rubrik)
		 :base (_Main, _Rubrik)
		{
			// Order here fixes the list order after the main flag: notes, then the two document
			// display rights.
			m_PropDarfNotizenAendern = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_NotizenAendern, false);

			m_PropHabeZugangDokOhneZuteilung = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_DokOhneZuordnung, false);
			m_PropHabeZugangDokAndererMitarbeiter = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_DokAndererMitarbeiter, false);
		}
	}
}
