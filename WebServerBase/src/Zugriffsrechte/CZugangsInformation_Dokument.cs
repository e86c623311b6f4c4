/*
 * Document area: beside main access it holds a string of allowed document types and yes/no rights
 * for prices, time demand and two display options. Access to a type is derived from the string by
 * case-insensitive substring search. Most checks require main access, but the "other than
 * contacts" check reads only the type string.
 */
using ObbeNex.Base;
using ObbeNex.Data;

namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation_Dokument 
	 * <summary> CZugangsInformation_Dokument }
	 * für Dokumente (erlaubte Typen, Preise, Zeitbedarf, Anzeige)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation_Dokument : CZugangsInformation
	{
		/// <summary>
		/// Free text of allowed types, default ""; tested by substring search in HabeZugangTyp.
		/// </summary>
		public CZugangsInformationTupel_String m_PropErlaubteTypen;
		public CZugangsInformationTupel_Bool m_PropHabePreise;
		public CZugangsInformationTupel_Bool m_PropHabeZeitbedarf;
		public CZugangsInformationTupel_Bool m_AnzeigeOhneZuteilung;
		public CZugangsInformationTupel_Bool m_AnzeigeAndererBearbeiter;

		public CZugangsInformation_Dokument(CZugangsrechtBase _Main)
		 :base (_Main, ZugangsInformation_Rubrik_Dokument)
		{
			m_PropErlaubteTypen = new CZugangsInformationTupel_String (_Main, this, ZugangsInformation_Rubrik_Dokument_ErlaubteTypen);
			m_PropHabePreise = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Dokument_HabePreise, false);
			// The only tuple here with default true; SetToDefault turns time demand display back
			// on.
			m_PropHabeZeitbedarf = new CZugangsInformationTupel_Bool (_Main, this, ZugangsInformation_Rubrik_Dokument_HabeZeitbedarf, true);
			m_AnzeigeOhneZuteilung = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_Dokument_OhneZuordnung, false);
			m_AnzeigeAndererBearbeiter = new CZugangsInformationTupel_Bool(_Main, this, ZugangsInformation_Rubrik_Dokument_AndererBearbeiter, false);
		}

		public System.Boolean m_HabePreise { get { return m_PropHabePreise.m_Value; } }
		public System.Boolean m_HabeZeitbedarf { get { return m_PropHabeZeitbedarf.m_Value; } }
		/// <summary>
		/// Example: main access on and allowed types "KNT,REP" gives true here and for "REP" below;
		/// with main access off both are false whatever the types.
		/// </summary>
		public System.Boolean m_HabeZugangKontakt {get {if (m_MainZugang == false) return false; return HabeZugangTyp ("KNT");}}
		public System.Boolean m_HabeZugangReparatur {get {if (m_MainZugang == false) return false; return HabeZugangTyp ("REP");}}
		public System.Boolean m_HabeZugangFotodokumentation_AlleDokumenteInklKontakte { get { return m_MainZugang; } }
		public System.Boolean m_HabeZugangAusserKontakte
		{
			get
			{		// keine PD-DBA Kontakte für Kunden bei Hauptzugang....
				// Exactly "KNT" in any case, e.g. "knt", yields false; "KNT,REP" is not equal and
				// falls through to the length check.
				if (CCompare.CompareNoCase (m_PropErlaubteTypen.m_Value, "KNT") == 0)
				{
					return false;	
				}
				// True for any other text that is not empty; main access is not consulted here.
				return m_PropErlaubteTypen.m_Value.Length >0;
			}
		}
		public System.Boolean HabeZugangTyp (System.String _type)
		{
			// Both sides are lowered invariantly and compared by Contains, so "REP" also matches
			// inside a longer entry such as "xrepx".
			System.String erlaubttypLowerCaseS = m_PropErlaubteTypen.m_Value.ToLowerInvariant ();
			System.String dokumenttypLowerCaseS = _type.ToLowerInvariant ();
			return erlaubttypLowerCaseS.Contains (dokumenttypLowerCaseS);
		}
	}
}
