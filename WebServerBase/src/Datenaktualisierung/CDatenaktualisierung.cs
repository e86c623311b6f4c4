using ObbeNex.Base;
using WebServerBase.Assistenten;
using WebServerBase.DownloadTask;

namespace WebServerBase.Datenaktualisierung
{
	/// <summary>
	/// Job with one request to the web server: the XML reply goes to a temp file, is parsed by the
	/// task's data object and handed to OnDataLoaded.
	/// </summary>
	public abstract class CDatenaktualisierung<TDownloadTask> : CDatenaktualisierungBase
		where TDownloadTask : CDownloadTaskWebServer_XmlDoc, new()
	{
		//---------------------------------------------

		public
		CDatenaktualisierung(CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
		} //ctor

		//---------------------------------------------

		protected virtual TDownloadTask
		CreateDownloadTask()
		{
			return new TDownloadTask();
		} //CreateDownloadTask

		//---------------------------------------------

		protected abstract CSuccessResult
		OnDataLoaded(TDownloadTask DownloadTask);

		//---------------------------------------------

		protected override CSuccessResult
		DoAktualisierung()
		{
			// Dispose deletes the temp file of the reply.
			using (var DownloadTask = CreateDownloadTask())
			{
				DownloadTask.bResetAll = m_bResetAll;

				// Blocks this worker thread until the reply is stored.
				var Download = DownloadTask.DoDownloadToTempFileAsync(
					CDownloadTaskWebServer.GetUrl(GetUrl()), GetUrlZertifikatFingerabdruck(),
					cancelTokenSource.Token, this);
				Download.Wait();
				if (!Download.Result)
					return CSuccessResult.Fehler(DownloadTask.m_LetzteFehlermeldung);

				var Result = DownloadTask.LadeXmlDaten();
				if (!CSuccessResult.Success(Result))
					return Result;

				return OnDataLoaded(DownloadTask);
			} //using
		} //DoAktualisierung
	} //class
} //namespace
