/*
 * Tests the server connection by fetching the server date from URL 1, URL 2 or both, depending on
 * the mode given at construction. DoAktualisierung tries URL 1 first and returns on the first
 * success. Each attempt goes through DoAktualisierung_H, which sets the URL data, runs the base
 * request and, on success, keeps the URL and its certificate fingerprint for the getters. Failed
 * attempts are combined into one error. Three subclasses fix the mode. A fourth tests the dialog's
 * access data, saving them on success and reloading the stored data on failure.
 */
using System.Text;
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using WebServerBase.Assistenten;
using WebServerBase.Base;
using WebServerBase.DownloadTask;
using WebServerBase.XMLElement;
using WebServerBase.Zugangsdaten;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CDatenaktualisierung_VerbindungstestBase : CDatenaktualisierung<CDownloadTaskWebServer_ServerDatum>
	{
		protected enum T_VerbindungsURL
		{
			VerbindungsURL_Beide,
			VerbindungsURL_NurUrl1,
			VerbindungsURL_NurUrl2,
		} //enum

		/// <summary>
		/// Decides which URLs DoAktualisierung tries; fixed at construction.
		/// </summary>
		private T_VerbindungsURL	m_VerbindungsURL;
		/// <summary>
		/// Empty until an attempt succeeds; afterwards holds the last successful URL.
		/// </summary>
		private string m_SuccessUrl = "";
		private string m_SuccessUrlZertifikatFingerabdruck;
		/// <summary>
		/// Returned as is by CanHideWennFehlgeschlagen; false unless a caller sets it.
		/// </summary>
		public bool m_bCanHideWennFehlgeschlagen = false;

		//---------------------------------------------

		protected
		CDatenaktualisierung_VerbindungstestBase(
			CAssistentSchritt_DatenaktualisierungBase _Parent, T_VerbindungsURL _VerbindungsURL)
			: base(_Parent)
		{
			m_VerbindungsURL = _VerbindungsURL;
		} //ctor

		//---------------------------------------------

		public string
		GetSuccessUrl()
		{
			return m_SuccessUrl;
		} //GetSuccessUrl

		//---------------------------------------------

		public string
		GetSuccessUrlZertifikatFingerabdruck()
		{
			return m_SuccessUrlZertifikatFingerabdruck;
		} //GetSuccessUrlZertifikatFingerabdruck

		//---------------------------------------------

		private bool BenutzeVerbindungsURL1()
		{
			// Beide and NurUrl1 both enable URL 1; only NurUrl2 disables it.
			if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_Beide)
				return true;

			if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_NurUrl1)
				return true;

			return false;
		} //BenutzeVerbindungsURL1

		//---------------------------------------------

		private bool BenutzeVerbindungsURL2()
		{
			// Beide and NurUrl2 both enable URL 2; only NurUrl1 disables it.
			if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_Beide)
				return true;

			if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_NurUrl2)
				return true;

			return false;
		} //BenutzeVerbindungsURL2

		//---------------------------------------------

		protected override
		CSuccessResult DoAktualisierung()
		{
			var sb = new StringBuilder();
			// Header line of the error text; each failed URL adds its own block below it.
			sb.Append("Es konnte keine Verbindung zum Daten - Server aufgenommen werden.");

			if (BenutzeVerbindungsURL1())
			{
				var result = DoAktualisierung_H("URL 1",
					CZugangsdaten.Current.m_Url1, CZugangsdaten.Current.m_Url1ZertifikatFingerprint);
				// Stops at the first success, so in mode Beide URL 2 is tried only after URL 1
				// failed.
				if (CSuccessResult.Success(result))
					return result;

				// With both URLs failing, the text reads: header, then "URL 1: " with the URL and
				// its message, then the same for URL 2, each on new lines.
				sb.Append("\nURL 1: ");
				sb.Append(CZugangsdaten.Current.m_Url1);
				sb.Append("\n");
				sb.Append(CSuccessResult.GetFehlermeldung(result));
			} //if

			if (BenutzeVerbindungsURL2())
			{
				var result = DoAktualisierung_H("URL 2",
					CZugangsdaten.Current.m_Url2, CZugangsdaten.Current.m_Url2ZertifikatFingerprint);
				if (CSuccessResult.Success(result))
					return result;

				sb.Append("\nURL 2: ");
				sb.Append(CZugangsdaten.Current.m_Url2);
				sb.Append("\n");
				sb.Append(CSuccessResult.GetFehlermeldung(result));
			} //if

			return CSuccessResult.Fehler(sb.ToString());
		} //DoAktualisierung

		//---------------------------------------------

		protected CSuccessResult DoAktualisierung_H(
			string Bezeichnung,
			string Url,
			string UrlZertifikatFingerabdruck)
		{
			// Runs before the empty check, so the URL data are applied even to an attempt that is
			// skipped.
			SetUrlData(Bezeichnung, Url, UrlZertifikatFingerabdruck);

			// An empty or whitespace URL fails with "nicht angegeben" and sends no request.
			if (string.IsNullOrWhiteSpace(Url))
				return CSuccessResult.Fehler("nicht angegeben");

			var result = base.DoAktualisierung();
			if (CSuccessResult.Success(result))
			{
				// Kept only on success; a later failed attempt does not clear an earlier success.
				m_SuccessUrl = Url;
				m_SuccessUrlZertifikatFingerabdruck = UrlZertifikatFingerabdruck;
			} //if

			return result;
		} //DoAktualisierung_H

		//---------------------------------------------

		protected override
		CSuccessResult OnDataLoaded(
			CDownloadTaskWebServer_ServerDatum DownloadTask)
		{
			// Server date from the response; it is stored and also shown in the success message.
			var TransferDatum = DownloadTask.m_XmlServerDatum.m_XmlDatumResult.m_Datum;

			// Stores the server's interface version and date before success is reported.
			CServerSchnittstelleDaten.SetData(
				DownloadTask.m_XmlServerDatum.m_XmlDatumResult.m_XmlVersionXamarinSchnittstelle.Value,
				TransferDatum);

			// The success message names the URL through GetBezeichnungUrl and shows the server
			// date.
			return CSuccessResult.OK(string.Format(
				"Verbindung mit {0} erfolgreich.\nServerdatum: {1}",
				GetBezeichnungUrl(),
				TransferDatum));
		} //OnDataLoaded

		//---------------------------------------------

		protected override bool NeedForStart_Verbindungstest()
		{
			// This step needs no connection test before it starts.
			return false;
		} //NeedForStart_Verbindungstest

		//---------------------------------------------

		protected override bool NeedForStart_Zugangsrecht()
		{
			// Nor does it wait for an access right check before starting.
			return false;
		} //NeedForStart_Zugangsrecht

		//---------------------------------------------

		protected override bool HabeZugangsrecht()
		{
			return true;
		} //HabeZugangsrecht

		//---------------------------------------------

		protected override
		CDatenaktualisierungNetworkProperty GetNetwork()
		{
			return CDatenaktualisierungNetworkProperty.Always;
		} //GetNetwork

		//---------------------------------------------

		public override string GetBezeichnung()
		{
			// NurUrl1 and NurUrl2 get their own labels; Beide uses the plain label.
			if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_NurUrl1)
				return "Verbindungstest URL 1";
			else if (m_VerbindungsURL == T_VerbindungsURL.VerbindungsURL_NurUrl2)
				return "Verbindungstest URL 2";

			return "Verbindungstest";
		} //GetBezeichnung

		//---------------------------------------------

		public override bool CanHideWennFehlgeschlagen()
		{
			return m_bCanHideWennFehlgeschlagen;
		} //CanHideWennFehlgeschlagen
	} //class

	public class CDatenaktualisierung_VerbindungstestBase_BeideUrl : CDatenaktualisierung_VerbindungstestBase
	{
		public CDatenaktualisierung_VerbindungstestBase_BeideUrl(CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent, T_VerbindungsURL.VerbindungsURL_Beide) { }
	} //class

	public class CDatenaktualisierung_VerbindungstestBase_NurUrl1 : CDatenaktualisierung_VerbindungstestBase
	{
		public CDatenaktualisierung_VerbindungstestBase_NurUrl1(CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent, T_VerbindungsURL.VerbindungsURL_NurUrl1) { }
	} //class

	public class CDatenaktualisierung_VerbindungstestBase_NurUrl2 : CDatenaktualisierung_VerbindungstestBase
	{
		public CDatenaktualisierung_VerbindungstestBase_NurUrl2(CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent, T_VerbindungsURL.VerbindungsURL_NurUrl2) { }
	} //class

	public class CDatenaktualisierung_VerbindungstestMitNeuenZugangsdaten : CDatenaktualisierung_VerbindungstestBase_BeideUrl
	{
		CAssistentMainPage_Zugangsdaten m_PageZugangsdaten;

		//---------------------------------------------

		public
		CDatenaktualisierung_VerbindungstestMitNeuenZugangsdaten(
			CAssistentMainPage_Zugangsdaten _PageZugangsdaten, CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
			m_PageZugangsdaten = _PageZugangsdaten;
		} //ctor

		//---------------------------------------------

		protected override
		CSuccessResult DoAktualisierung()
		{
			// Copies the dialog entries into the current access data before testing, so the test
			// uses values that are not yet saved.
			m_PageZugangsdaten.SetDataFromDialog();
			var result = base.DoAktualisierung();
			if (CSuccessResult.Success(result))
			{
				// The access data are saved only after a successful test.
				CZugangsdaten.Current.SaveNow();
				return result;
			} //if

			// On failure the stored access data are loaded again, which replaces the dialog values
			// in the current data.
			CZugangsdaten.Current.LoadNow();
			return result;
		} //DoAktualisierung
	} //class
} //namespace
