namespace WebServerBase.Datenaktualisierung
{
	/// <summary>
	/// On which network a job may run; checked by StarteTask unless the step ignores it.
	/// </summary>
	public class CDatenaktualisierungNetworkProperty
	{
		public static readonly CDatenaktualisierungNetworkProperty Always = new CDatenaktualisierungNetworkProperty(T_DatenaktualisierungNetworkTyp.Always);
		public static readonly CDatenaktualisierungNetworkProperty NotMetered = new CDatenaktualisierungNetworkProperty(T_DatenaktualisierungNetworkTyp.NotMetered);
		public static readonly CDatenaktualisierungNetworkProperty Never = new CDatenaktualisierungNetworkProperty(T_DatenaktualisierungNetworkTyp.Never);

		public readonly T_DatenaktualisierungNetworkTyp m_Typ;

		//---------------------------------------------

		/// <summary>
		/// Also for a per-job user setting (FirstValue..LastValue).
		/// </summary>
		public
		CDatenaktualisierungNetworkProperty(T_DatenaktualisierungNetworkTyp _Typ)
		{
			m_Typ = _Typ;
		} //ctor
	} //class
} //namespace
