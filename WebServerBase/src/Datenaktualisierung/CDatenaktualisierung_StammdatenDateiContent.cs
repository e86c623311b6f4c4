/*
 * Chooses which master data files to fetch by comparing local files in an app-data subdirectory
 * with the shared server file list, then fetches them one at a time. A local file known to the
 * list is fetched again on reset or when NeedUpdate reports it outdated. With
 * m_bUpdateOnlyExistentFiles off, server files missing locally are added too, newest first and
 * within the list's count limit. If no local file matched the list, the default name is queued.
 * Failures are merged into one error.
 */
using System.Collections.Generic;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CDatenaktualisierung_StammdatenDateiContent : CDatenaktualisierung_DateiContent
	{
		protected abstract string GetDefaultDateiname();
		protected abstract string GetSubDirName();
		protected abstract string GetExtension();

		/// <summary>
		/// True by default, so only files already present locally are refreshed. Clearing it also
		/// fetches server files that are missing locally.
		/// </summary>
		protected bool m_bUpdateOnlyExistentFiles = true;

		//---------------------------------------------

		public
		CDatenaktualisierung_StammdatenDateiContent(
			Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent,
			CDatenaktualisierung_Dateiliste _Dateiliste)
			: base(_Parent, _Dateiliste)
		{
		} //ctor

		//---------------------------------------------

		public Acr.IO.IDirectory
		GetDocumentFolder()
		{
			return Acr.IO.FileSystem.Current.AppData.CreateSubdirectory(GetSubDirName());
		} //GetDocumentFolder

		//---------------------------------------------

		protected virtual bool
		NeedUpdate(
			XMLElement.XmlElement_Dateiliste_Item Item,
			Acr.IO.IFile file)
		{
			// Item is not null here, because BuildDownloadDateiliste only calls this method for
			// files it found in the list.
			return Item.IstAelter(file.LastWriteTime);
		} //NeedUpdate

		//---------------------------------------------

		protected virtual void
		AnpassenDownloadDateiliste(
			List<string> DownloadDateiliste,
			IEnumerable<Acr.IO.IFile> LokalFiles,
			bool bHasFiles)
		{
			// Reached when no local file with the extension matched a list entry, for example when
			// the folder is empty. The default name is then queued if the subclass returns one.
			if (!bHasFiles)
			{
				string DefaultDateiname = GetDefaultDateiname();
				if (DefaultDateiname != null)
					DownloadDateiliste.Add(DefaultDateiname);
			} //if

		} //AnpassenDownloadDateiliste

		//---------------------------------------------

		protected virtual bool
		UpdateNonExistentFile(
			string SubDir,
			string FileName)
		{
			// Hook for skipping single server files; the base accepts every file.
			return true;
		} //UpdateNonExistentFile

		//---------------------------------------------

		protected virtual void
		BuildDownloadDateiliste(
			List<string> DownloadDateiliste)
		{
			var LokalesDateilisteObj = new Base.CFilesystemDateiliste(
				ObbeNex.Base.CPathHelper.GetFilesNow(this.GetDocumentFolder()));

			// Set only when a local file with the right extension matches a list entry; decides
			// whether the default file is added at the end.
			bool bHasFiles = false;

			foreach (var Datei in LokalesDateilisteObj.m_Dateien)
			{
				if (Datei.Extension.Equals("." + GetExtension()))
				{
					string LokalFName = ObbeNex.Base.CFileHelper.GetFilenameWithoutExtension(Datei.Name);
					var WebItem = m_Dateiliste.Find(LokalFName);

					if (WebItem != null)
					{
						bHasFiles = true;

						// Queues the name as the server spells it, not the local spelling. Adding
						// ignores case, so no name appears twice.
						if (m_bResetAll || NeedUpdate(WebItem, Datei))
							ObbeNex.Base.CCommon.AddIfNotExist_IgnoreCase(
								DownloadDateiliste, WebItem.m_XmlFName.Value);
					} //if
				} //if
			} //foreach

			if (!m_bUpdateOnlyExistentFiles)
			{
				foreach (var WebDatei in m_Dateiliste.m_Dateiliste.m_DateienSortiertNachZeitstempelJungAlt)
				{
					// The check runs before adding and uses >, so the list can reach limit + 1.
					// With limit 3, counts 0 to 3 pass, a fourth name can be added, and only count
					// 4 breaks. Names queued in the first loop count as well.
					if ((m_Dateiliste.m_DownloadBegrenzungAnzahlDateien != 0) &&
						(DownloadDateiliste.Count > m_Dateiliste.m_DownloadBegrenzungAnzahlDateien))
						break;

					// Here the name includes the extension, because UpdateNonExistentFile and the
					// local Find receive the full file name.
					string LokalFName = WebDatei.m_XmlFName.Value + "." + GetExtension();

					if (UpdateNonExistentFile("", LokalFName))
					{
						// A reset queues every listed file, even one that already exists locally.
						if (m_bResetAll || (LokalesDateilisteObj.Find(LokalFName) == null))
							ObbeNex.Base.CCommon.AddIfNotExist_IgnoreCase(
								DownloadDateiliste, WebDatei.m_XmlFName.Value);
					} //if
				} //foreach
			} //if

			// Runs last, after both loops, and receives the local files so subclasses can adjust
			// the list further.
			AnpassenDownloadDateiliste(DownloadDateiliste, LokalesDateilisteObj.m_Dateien, bHasFiles);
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
				// Counter such as "1/4" that appears in the progress output.
				m_ZusatzProgressText = string.Format(
					"{0}/{1}", act + 1, DownloadDateiliste.Count);
				var Fehlermeldung = DoAktualisierung(DownloadDateiliste[act]);
				if (!ObbeNex.Base.CSuccessResult.Success(Fehlermeldung))
				{
					FehlermeldungFName.Add(DownloadDateiliste[act]);
					FehlermeldungList.Add(Fehlermeldung);
				} //if
			} //for

			// Reports the failure count against the total, plus only the first failed name with
			// its message.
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

		public override bool
		CanHideWennFehlgeschlagen()
		{
			if (!this.IstFehlgeschlagen())
				return false;

			// A failure can be hidden only when the file list step has the same status.
			return IstGleicherStatus(m_Dateiliste);
		} //CanHideWennFehlgeschlagen
	} //class
} //namespace
