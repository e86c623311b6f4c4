/*
 * Extends the per-area access record with a main yes/no access flag held in a boolean tuple. The
 * flag's tuple is created in this constructor, after the base has registered the area and before
 * any derived constructor adds its own tuples. That makes it the first entry in the tuple list.
 * The overview hides all other tuples while the flag is off.
 */
using ObbeNex.Base;
using ObbeNex.Data;

namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformation 
	 * <summary> CZugangsInformation }
	 * adds main option (0/1) to standard CZugangsInformationBase
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformation : CZugangsInformationBase
	{
		/// <summary>
		/// Main access tuple, stored under the property key area name + "MainZugang" (e.g.
		/// "KundenMainZugang") with default false; m_MainZugang reads and writes its value
		/// directly.
		/// </summary>
		public CZugangsInformationTupel_Bool m_PropMainZugang;
		/// <remarks> MV for tuple m_PropMainZugang</remarks>
		public System.Boolean m_MainZugang {
			get {return m_PropMainZugang.m_Value;}
			set {m_PropMainZugang.m_Value = value;}
		}


		/* ================================================== */
		/** CZugangsInformation.CZugangsInformation 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformation (CZugangsrechtBase _Main
							 , ObbeNex.Base.CInternalExternalName _Rubrik)
		 :base (_Main, _Rubrik)
		{
			m_PropMainZugang = new CZugangsInformationTupel_Bool (_Main, this, CZugangsInformationBase.ZugangsInformation_MainZugang, false);
		}


		/* ================================================== */
		/** CZugangsInformation.GetUeberblick 
		 * <summary> </summary>
		 */
		/* ================================================== */
		public override System.String GetUeberblick ()
		{
			// With main access off, only one line is produced, and it is labelled with the area's
			// display name, e.g. "Kunden: nein\n"; the area's further tuples are not listed even
			// if they are set.
			if (m_PropMainZugang.m_Value == false)
			{
				return $"{m_Rubrik.m_External}: {m_PropMainZugang.GetUeberblickValue ()}\n";
			}
			else
			{
				System.String bildS = base.GetUeberblick ();
				// Only the main tuple is registered, so base.GetUeberblick returns "Zugang: ja\n",
				// and the replacement turns it into "Zugang: ja " without a line break; with more
				// tuples every tuple keeps its own line.
				if (m_TupelArray.Count == 1)
				{		// nur MainZugang
					bildS = bildS.Replace ('\n', ' ');
				}
				return bildS;
			}
		}


		/* ================================================== */
		/** CZugangsInformation.SetMainZugang 
		 * <summary> </summary>
		 */
		/* ================================================== */
		public void SetMainZugang (System.Boolean bValue)
		{
			// Same effect as assigning m_MainZugang, routed through the bool tuple's InitFrom
			// overload.
			m_PropMainZugang.InitFrom (bValue);
		}
	}
}
