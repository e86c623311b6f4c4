/*
 * Persists under the key "SVSTD" what the server last reported: the interface version, the server
 * date, and a flag saying whether that report has arrived. The single instance is created lazily
 * and loaded on first access. So reading any of the static getters first triggers LoadNow. SetData
 * writes all three values and saves them at once.
 */
using System;
using ObbeNex.Data;

namespace WebServerBase.Base
{
	public class CServerSchnittstelleDaten : CAppProperties
	{
		private CAppPropertyBool m_PropHabeInformationen;

		private CAppPropertyInteger m_PropVersionSchnittstelleServer;
		private CAppPropertyDateTime m_PropDatumServer;

		static public int m_VersionSchnittstelleServer { get { return Current.m_PropVersionSchnittstelleServer.m_Value; } }
		static public ObbeNex.Base.T_Datum m_DatumServer => Current.m_PropDatumServer.m_Value.m_Datum;
		static public bool m_HabeInformationen { get { return Current.m_PropHabeInformationen.m_Value; } }

		/// <summary>
		/// Lazy&lt;T&gt; with its default mode runs CreateCurrent once, even when several threads
		/// read Current at the same time.
		/// </summary>
		static private Lazy<CServerSchnittstelleDaten> _Current = new Lazy<CServerSchnittstelleDaten>(CreateCurrent);

		static public CServerSchnittstelleDaten Current
		{
			get
			{
				return _Current.Value;
			}
		}

		static private CServerSchnittstelleDaten CreateCurrent()
		{
			CServerSchnittstelleDaten Data = new CServerSchnittstelleDaten();
			Data.LoadNow();
			return Data;
		}

		private CServerSchnittstelleDaten() : base("SVSTD")
		{
			// Defaults before any save: version 0 and the received flag false.
			m_PropVersionSchnittstelleServer = new CAppPropertyInteger(this, "V", 0);
			m_PropDatumServer = new CAppPropertyDateTime(this, "D");
			m_PropHabeInformationen = new CAppPropertyBool(this, "H", false);
		}

		static public void SetData(int VersionSchnittstelle, ObbeNex.Base.T_Datum DatumServer)
		{
			// The received flag is set together with the data, so m_HabeInformationen becomes true
			// only after a SetData call.
			Current.m_PropHabeInformationen.m_Value = true;
			Current.m_PropDatumServer.m_Value.m_Datum = DatumServer;
			Current.m_PropVersionSchnittstelleServer.m_Value = VersionSchnittstelle;
			Current.SaveNow();
		}
	}
}
