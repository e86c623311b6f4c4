/*
 * Sends the content of one local file, named by m_CurFName, to the server as Base64. The file sits
 * in an app-data subdirectory named by the subclass and carries the subclass extension. GetFile
 * resolves it, GetBase64FileContent reads it whole, and InitHttpPostData adds content and size
 * only when the read succeeded. CreateDownloadTask hands the same name to the task, and
 * SetProgress puts the file counter and name in front of each hint.
 */
using System;
using System.IO;
using System.Text;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CDatenaktualisierung_SendeEineDateiContent : CDatenaktualisierung<DownloadTask.CDownloadTaskWebServer_SendeDateiContent>
	{
		public abstract string GetCommand();
		protected abstract string GetSubDirName();
		protected abstract string GetExtension();

		/// <summary>
		/// Counter text such as "3/10" set by a caller that loops over several files; empty or
		/// whitespace text is left out of progress.
		/// </summary>
		protected string m_ZusatzProgressText;
		/// <summary>
		/// Base name, without extension, of the file being sent; null makes GetFile return null.
		/// </summary>
		protected string m_CurFName;

		//---------------------------------------------

		public
		CDatenaktualisierung_SendeEineDateiContent(
			Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
		} //ctor

		//---------------------------------------------

		public Acr.IO.IDirectory
		GetDocumentFolder()
		{
			return Acr.IO.FileSystem.Current.AppData.CreateSubdirectory(GetSubDirName());
		} //GetDocumentFolder

		//---------------------------------------------

		protected Acr.IO.IFile
		GetFile()
		{
			if (m_CurFName == null)
				return null;

			var dir = GetDocumentFolder();
			if (dir == null)
				return null;

			if (!dir.Exists)
				return null;

			// The name is m_CurFName, a dot and the extension, so "Bericht" with "xml" gives
			// "Bericht.xml". The caller checks Exists.
			return dir.CreateFile(m_CurFName + "." + GetExtension());
		} //GetFile

		//---------------------------------------------

		public override void
		SetProgress(
			int Prozent,
			string HinweisText)
		{
			var sb = new StringBuilder();
			if (!string.IsNullOrWhiteSpace(m_ZusatzProgressText))
			{
				sb.Append(m_ZusatzProgressText);
				sb.Append(" ");
			} //if

			// For example, counter "2/5", file "A" and hint "Senden" give "2/5 A: Senden".
			sb.Append(m_CurFName);
			sb.Append(": ");
			sb.Append(HinweisText);

			base.SetProgress(Prozent, sb.ToString());
		} //SetProgress

		//---------------------------------------------

		protected override ObbeNex.Base.CSuccessResult
		OnDataLoaded(
			DownloadTask.CDownloadTaskWebServer_SendeDateiContent DownloadTask)
		{
			return ObbeNex.Base.CSuccessResult.OK();
		} //OnDataLoaded

		//---------------------------------------------

		private string
		GetBase64FileContent(
			out long FileSize)
		{
			// The size stays 0 whenever null is returned.
			FileSize = 0;

			try
			{
				var File = GetFile();
				if (File == null)
					return null;

				if (!File.Exists)
					return null;

				using (var stream = File.OpenRead())
				{
					using (var memoryStream = new MemoryStream())
					{
						stream.CopyTo(memoryStream);
						// The size is the raw byte count read, taken before encoding, not the
						// length of the Base64 text.
						FileSize = memoryStream.Length;

						return Convert.ToBase64String(memoryStream.ToArray());
					} //using
				} //using
			} //try
			catch (Exception)
			{
			} //catch

			// Reached after any exception while reading, so to the caller a read error looks the
			// same as a missing file.
			return null;
		} //GetBase64FileContent

		//---------------------------------------------

		public virtual void
		InitHttpPostData(
			ObbeNex.Download.CHttpPostDataEntityArray HttpPostDataEntityArray)
		{
			long FileSize;
			var base64FileContent = GetBase64FileContent(out FileSize);

			// Without readable content no fields are added, so the request goes out without
			// content and fsize.
			if (base64FileContent != null)
			{
				HttpPostDataEntityArray.AddPostData(
					"content", base64FileContent);
				HttpPostDataEntityArray.AddPostData(
					"fsize", FileSize);
			} //if
		} //InitHttpPostData

		//---------------------------------------------

		protected virtual WebServerBase.WebServerDataXml.CWebServerDataXml
		GetWebServerDataXml(
			ObbeNex.Download.CDownloadTask Task)
		{
			return new WebServerBase.WebServerDataXml.CWebServerDataXml_SendeDateiContent(Task);
		} //GetWebServerDataXml

		//---------------------------------------------

		protected override
		DownloadTask.CDownloadTaskWebServer_SendeDateiContent
		CreateDownloadTask()
		{
			var result = new DownloadTask.CDownloadTaskWebServer_SendeDateiContent(
				GetCommand(), m_CurFName, this);

			// The data object takes the task itself, so it is created after the task and assigned
			// back to it.
			result.m_Data = GetWebServerDataXml(result);
			return result;
		} //CreateDownloadTask
	} //class
} //namespace
