/*
 * Asks the server for a document's download link and refreshes the local cache copy when it is
 * outdated or a reset is requested. The constructor resolves the cache file from the document and
 * cache type. OnDataLoaded compares that file with the server data, clears old cache files of the
 * type, downloads into a temporary file and replaces the cache file only after a successful
 * download.
 */
using Acr.IO;

namespace WebServerBase.Datenaktualisierung
{
	public class CDatenaktualisierung_UpdateCachedFile : CDatenaktualisierung<DownloadTask.CDownloadTaskWebServer_GetDokumentDownloadLink>
	{
		protected string m_CacheType;
		protected string m_Dokument;
		/// <summary>
		/// Cache file object for the document; it is replaced by a fresh lookup after each
		/// download.
		/// </summary>
		protected Acr.IO.IFile LokalFile;

		//---------------------------------------------

		public
		CDatenaktualisierung_UpdateCachedFile(
			string _Dokument,
			string _CacheType,
			Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
			LokalFile = Base.CSonstigeDateienverwaltung.GetFileFromLokalCache(_Dokument, _CacheType);

			m_Dokument = _Dokument;
			m_CacheType = _CacheType;
		} //ctor

		//---------------------------------------------

		protected override
		DownloadTask.CDownloadTaskWebServer_GetDokumentDownloadLink
		CreateDownloadTask()
		{
			var result = base.CreateDownloadTask();
			// Tells the server which document to describe.
			result.m_Dokument = m_Dokument;

			return result;
		} //CreateDownloadTask

		//---------------------------------------------

		public override string
		GetBezeichnung()
		{
			return "Prüfe Datei am Server";
		} //GetBezeichnung

		//---------------------------------------------

		protected override
		CDatenaktualisierungNetworkProperty GetNetwork()
		{
			return CDatenaktualisierungNetworkProperty.Always;
		} //GetNetwork

		//---------------------------------------------

		protected override ObbeNex.Base.CSuccessResult
		OnDataLoaded(
			DownloadTask.CDownloadTaskWebServer_GetDokumentDownloadLink DownloadTask)
		{
			// A reset forces the download without asking the server data whether the local file is
			// current.
			bool bLoad = m_bResetAll;
			if (!bLoad)
				bLoad = !DownloadTask.m_Data.m_Data.LokalFileIsUpToDate(LokalFile);

			if (bLoad)
			{
				var dir = Base.CSonstigeDateienverwaltung.GetCacheDirectory(m_CacheType);

				var RelAppDataSubDir = Base.CSonstigeDateienverwaltung.GetRelAppDataSubDir(m_CacheType);
				var TempFilename = ObbeNex.Base.CTempFileHelper.CreateTempFile(dir);

				var task = Base.CSonstigeDateienverwaltung.LoescheAlteCacheDateien(
					m_Parent.m_Parent, m_CacheType);
				// Blocks until old cache files of this type are removed, and only then starts the
				// download.
				task.Wait();

				// The server link is relative and is joined to the base URL with a single slash.
				var Url = GetUrl() + '/' + DownloadTask.m_Data.m_Data.m_XmlDownloadURL.Value;
				var task2 = DownloadTask.DoDownloadAsync(
					Url, GetUrlZertifikatFingerabdruck(),
					RelAppDataSubDir, TempFilename, cancelTokenSource.Token, this);
				task2.Wait();

				var tempFile = dir.GetFile(TempFilename);
				// On failure the temporary file is removed and the existing cache file is left
				// untouched.
				if (!task2.Result)
				{
					tempFile.DeleteIfExists();
					return ObbeNex.Base.CSuccessResult.Fehler("Download fehlgeschlagen");
				} //if

				// The old file is removed first so the temporary file can take its full name.
				LokalFile.DeleteIfExists();
				tempFile.MoveTo(LokalFile.FullName);

				// Looked up again so LokalFile refers to the moved file, not the object from
				// before the download.
				LokalFile = Base.CSonstigeDateienverwaltung.GetFileFromLokalCache(
					m_Dokument, m_CacheType);
			} //if

			return ObbeNex.Base.CSuccessResult.OK();
		} //OnDataLoaded

		//---------------------------------------------

		protected override bool
		HabeZugangsrecht()
		{
			return true;
		} //HabeZugangsrecht

		//---------------------------------------------

		protected override bool NeedForStart_Verbindungstest() => true;
		protected override bool NeedForStart_Zugangsrecht() => false;
	} //class
} //namespace
