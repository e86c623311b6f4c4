/*
 * Fetches a file list from the web server and keeps it so other update steps can look entries up
 * by name. The task is built from the subclass command. InitHttpPostData fills the request with a
 * subdirectory path, an age hint and a recursion flag, and OnDataLoaded stores the parsed list.
 * Each finished run, and each status change that ends without success, is recorded through
 * CInfoUeberDatenstandBase.SetNow.
 */
using System.Collections.Generic;

namespace WebServerBase.Datenaktualisierung
{
	public abstract class CDatenaktualisierung_Dateiliste : CDatenaktualisierung<DownloadTask.CDownloadTaskWebServer_Dateiliste>
	{
		public abstract string GetCommand();
		protected abstract override CDatenaktualisierungNetworkProperty GetNetwork();

		/// <summary>
		/// Path segments of the requested subdirectory. GetHttpEntitySubDir joins them, and an
		/// empty list sends an empty subdir.
		/// </summary>
		public List<string> m_CurSubDir = new List<string>();
		/// <summary>
		/// Holds the last loaded server list. Find and the upload and master data steps read it, so
		/// it only has content after OnDataLoaded ran.
		/// </summary>
		public Base.CXmlElementDateiliste m_Dateiliste = new Base.CXmlElementDateiliste();
		/// <summary>
		/// Read by the master data step to cap how many server files it queues; 0 means no cap.
		/// </summary>
		public uint m_DownloadBegrenzungAnzahlDateien;
		/// <summary>
		/// When true, InitHttpPostData sends 0 as the age hint instead of the subclass value.
		/// </summary>
		public bool m_bIgnoreHintNurDateienJuengerInTagen;

		//---------------------------------------------

		public
		CDatenaktualisierung_Dateiliste(Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent)
			: base(_Parent)
		{
		} //ctor

		//---------------------------------------------

		protected override DownloadTask.CDownloadTaskWebServer_Dateiliste
		CreateDownloadTask()
		{
			return new DownloadTask.CDownloadTaskWebServer_Dateiliste(
				this.GetCommand(), this);
		} //CreateDownloadTask

		//---------------------------------------------

		protected override ObbeNex.Base.CSuccessResult OnDataLoaded(
			DownloadTask.CDownloadTaskWebServer_Dateiliste DownloadTask)
		{
			// Replaces the entry list as a whole, so nothing from an earlier load survives.
			m_Dateiliste.m_Dateien = DownloadTask.m_XmlDateiliste.m_XmlDateiliste.GetList();

			return ObbeNex.Base.CSuccessResult.OK();
		} //OnDataLoaded

		//---------------------------------------------

		public XMLElement.XmlElement_Dateiliste_Item Find(
			string FName)
		{
			return m_Dateiliste.Find(FName);
		} //Find

		//---------------------------------------------

		protected virtual string
		GetHttpEntitySubDir()
		{
			if (m_CurSubDir.Count == 0)
				return "";

			var builder = new System.Text.StringBuilder();
			foreach (var act in m_CurSubDir)
			{
				// The separator goes only between segments, so ["a","b"] yields "a", then what
				// AnhaengenDirEnde appends, then "b".
				if (builder.Length > 0)
					ObbeNex.Base.CPathHelper.AnhaengenDirEnde(builder);
				builder.Append(act);
			} //foreach

			return builder.ToString();
		} //GetHttpEntitySubDir

		//---------------------------------------------

		protected virtual int
		GetHttpEntityHintNurDateienJuengerAlsTage()
		{
			return 0;
		} //GetHttpEntityHintNurDateienJuengerAlsTage

		//---------------------------------------------

		protected virtual bool
		GetHttpEntityRecursive()
		{
			return false;
		} //GetHttpEntityRecursive

		//---------------------------------------------

		public virtual void
		InitHttpPostData(
			ObbeNex.Download.CHttpPostDataEntityArray HttpPostDataEntityArray)
		{
			HttpPostDataEntityArray.AddPostData(
				"subdir", this.GetHttpEntitySubDir());
			int HintTage = (m_bIgnoreHintNurDateienJuengerInTagen)
				? (0)
				: (this.GetHttpEntityHintNurDateienJuengerAlsTage());

			HttpPostDataEntityArray.AddPostData(
				"HintNurDateienJuengerInTagen", HintTage);
			HttpPostDataEntityArray.AddPostData(
				"recursive", this.GetHttpEntityRecursive());
		} //InitHttpPostData

		//---------------------------------------------

		protected virtual ObbeNex.Base.CDatenstandInfo
		GetDatenstandInfo()
		{
			return null;
		} //GetDatenstandInfo

		//---------------------------------------------

		protected virtual ObbeNex.Base.CInfoUeberDatenstandBase
		GetInfoUeberDatenstand()
		{
			return null;
		} //GetInfoUeberDatenstand

		//---------------------------------------------

		protected override
		ObbeNex.Base.CSuccessResult DoAktualisierung()
		{
			var result = base.DoAktualisierung();
			// The base result is recorded whether it is success or failure, and is then returned
			// unchanged.
			ObbeNex.Base.CInfoUeberDatenstandBase.SetNow(
				this.GetDatenstandInfo(), result, this);
			return result;
		} //DoAktualisierung

		//---------------------------------------------

		protected override void
		OnStatusChanged()
		{
			// Failures that arrive through a status change are recorded too, with an error built
			// from the current status.
			if (this.IstStatusFuerBeendetOhneErfolg())
			{
				ObbeNex.Base.CInfoUeberDatenstandBase.SetNow(
					this.GetDatenstandInfo(),
					ObbeNex.Base.CSuccessResult.Fehler(this.GetStatus()), this);
			} //if

			base.OnStatusChanged();
		} //OnStatusChanged
	} //class
} //namespace
