/*
 * Uploads each local file with the subclass extension that the server does not list, or lists with
 * an older timestamp, sending one request per file. CanStartTaskNow holds the start while the file
 * list step is running or waiting, and fails when that list failed. BuildDownloadDateiliste
 * matches local files to list entries by base name. DoAktualisierung sends each chosen name
 * through DoAktualisierung(string) and folds any failures into one error.
 */
using System.Collections.Generic;
using ObbeNex.Base;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CDatenaktualisierung_SendeDateiContent : CDatenaktualisierung_SendeEineDateiContent
	{
		/// <summary>
		/// The file list step this upload depends on; its loaded entries decide which files are
		/// sent.
		/// </summary>
		private CDatenaktualisierung_Dateiliste m_Dateiliste;

		//---------------------------------------------

		public
		CDatenaktualisierung_SendeDateiContent(
			Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent,
			CDatenaktualisierung_Dateiliste _Dateiliste)
			: base(_Parent)
		{
			m_Dateiliste = _Dateiliste;
		} //ctor

		//---------------------------------------------

		protected override bool
		CanStartTaskNow()
		{
			if (!base.CanStartTaskNow())
				return false;

			// Not ready yet: no start, and this step's status is left unchanged.
			if (m_Dateiliste.IstRunningOderWartestellung())
				return false;

			if (m_Dateiliste.IstFehlgeschlagen())
			{
				// Sets this step to the error status with a fixed message and does not start.
				OnNewStatus(T_DatenaktualisierungStatus.Fehler, "Dateiliste nicht geladen");

				return false;
			} //if

			return true;
		} //CanStartTaskNow

		//---------------------------------------------

		protected abstract ObbeNex.Base.CDatenstandInfo
		GetDatenstandInfo();

		//---------------------------------------------

		protected abstract ObbeNex.Base.CInfoUeberDatenstandBase
		GetInfoUeberDatenstand();

		//---------------------------------------------

		protected virtual bool NeedUpload(
			XMLElement.XmlElement_Dateiliste_Item WebItem,
			Acr.IO.IFile LokalFile)
		{
			// A file the server does not list is always uploaded.
			if (WebItem == null)
				return true;

			// Upload only when CompareZeitstempel against the local write time is below zero.
			return (WebItem.CompareZeitstempel(LokalFile.LastWriteTime) < 0);
		} //NeedUpload

		//---------------------------------------------

		protected virtual void
		BuildDownloadDateiliste(
			List<string> DownloadDateiliste)
		{
			var LokalesDateilisteObj = new Base.CFilesystemDateiliste(
				ObbeNex.Base.CPathHelper.GetFilesNow(this.GetDocumentFolder()));

			foreach (var LokalFile in LokalesDateilisteObj.m_Dateien)
			{
				// string.Equals is ordinal and case sensitive, so with extension "xml" a file
				// "A.XML" is skipped.
				if (LokalFile.Extension.Equals(
					"." + GetExtension()))
				{
					string LokalFName =
						ObbeNex.Base.CFileHelper.GetFilenameWithoutExtension(LokalFile.Name);
					XMLElement.XmlElement_Dateiliste_Item WebItem =
						this.m_Dateiliste.Find(LokalFName);

					// Names are added once regardless of case, so "Abc" and "abc" give a single
					// upload.
					if (NeedUpload(WebItem, LokalFile))
						ObbeNex.Base.CCommon.AddIfNotExist_IgnoreCase(
							DownloadDateiliste, LokalFName);
				} //if
			} //foreach
		} //BuildDownloadDateiliste

		//---------------------------------------------

		protected override
		ObbeNex.Base.CSuccessResult DoAktualisierung()
		{
			var DownloadDateiliste = new List<string>();
			BuildDownloadDateiliste(DownloadDateiliste);

			var FehlermeldungFName = new List<string>();
			var FehlermeldungList = new List<ObbeNex.Base.CSuccessResult>();
			for (int act = 0; act < DownloadDateiliste.Count; act++)
			{
				// Counter such as "2/5" for the second of five files, which SetProgress puts in
				// front of the progress text.
				m_ZusatzProgressText = string.Format(
					"{0}/{1}", act + 1, DownloadDateiliste.Count);
				var Fehlermeldung = DoAktualisierung(DownloadDateiliste[act]);
				if (!ObbeNex.Base.CSuccessResult.Success(Fehlermeldung))
				{
					FehlermeldungFName.Add(DownloadDateiliste[act]);
					FehlermeldungList.Add(Fehlermeldung);
				} //if
			} //for

			// Only the first failure is named. For example, 2 of 5 failing gives "2/5 nicht
			// abgeglichen. Z.B. " followed by the first name and its message.
			if (FehlermeldungFName.Count > 0)
			{
				return ObbeNex.Base.CSuccessResult.Fehler(
					string.Format("{0}/{1} nicht abgeglichen. Z.B. {2}\n{3}",
					FehlermeldungFName.Count, DownloadDateiliste.Count,
					FehlermeldungFName[0],
					ObbeNex.Base.CSuccessResult.GetFehlermeldung(FehlermeldungList[0])));
			} //if

			return ObbeNex.Base.CSuccessResult.OK();
		} //DoAktualisierung

		//---------------------------------------------

		public override bool CanHideWennFehlgeschlagen()
		{
			if (!this.IstFehlgeschlagen())
				return false;

			// A failed upload can be hidden only when the list step has the same status.
			return IstGleicherStatus(m_Dateiliste);
		} //CanHideWennFehlgeschlagen

		//---------------------------------------------

		public ObbeNex.Base.CSuccessResult
		DoAktualisierung(
			string FName)
		{
			// m_CurFName must be set before the base run, because the created task and the file
			// read for the upload both take the name from it.
			m_CurFName = FName;
			return base.DoAktualisierung();
		} //DoAktualisierung
	} //class
} //namespace
