/*
 * Fetches the user's access rights from the server and stores them in the object returned by
 * GetZugangsrecht. It reports network property Always and needs no access right check of its own.
 */
using ObbeNex.Base;
using WebServerBase.Zugriffsrechte;

namespace WebServerBase.Datenaktualisierung
{
	public class CDatenaktualisierung_Zugangsrecht : CDatenaktualisierung<DownloadTask.CDownloadTaskWebServer_Zugangsrecht>
	{
		//---------------------------------------------

		public
		CDatenaktualisierung_Zugangsrecht(
			Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
		} //ctor

		//---------------------------------------------

		public override string
		GetBezeichnung()
		{
			return "Zugangsrechte";
		} //GetBezeichnung

		//---------------------------------------------
		 
		protected virtual
		CZugangsrechtCommonBase GetZugangsrecht()
		{
			// Default target; overriding this lets a subclass store the rights in a different
			// object.
			return CZugangsrecht.Current;
		} //GetZugangsrecht

		//---------------------------------------------

		protected override CSuccessResult
		OnDataLoaded(
			DownloadTask.CDownloadTaskWebServer_Zugangsrecht DownloadTask)
		{
			var zugangsrecht = GetZugangsrecht();

			// The object is marked as holding server data before the rights are copied in and
			// saved.
			zugangsrecht.m_HabeDatenVonWebServer = true;
			zugangsrecht.InitFrom(
				DownloadTask.m_XmlZugangsrecht.m_XmlZugangsrecht.m_Zugangsrecht);

			// Persisted right away after the copy.
			zugangsrecht.SaveNow();

			return CSuccessResult.OK();
		} //OnDataLoaded

		//---------------------------------------------

		protected override bool
		NeedForStart_Zugangsrecht()
		{
			// Does not wait for an access right check, since this step is the one that loads the
			// rights.
			return false;
		} //NeedForStart_Zugangsrecht

		//---------------------------------------------

		protected override bool
		HabeZugangsrecht()
		{
			return true;
		} //HabeZugangsrecht

		//---------------------------------------------

		protected override
		CDatenaktualisierungNetworkProperty GetNetwork()
		{
			return CDatenaktualisierungNetworkProperty.Always;
		} //GetNetwork

		private class CLock_Datenaktualisierung_Zugangsrecht
		{
		}
	} //class
} //namespace
