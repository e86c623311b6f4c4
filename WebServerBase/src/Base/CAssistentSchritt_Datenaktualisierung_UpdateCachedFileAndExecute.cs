/*
 * Provides two wizard pages that fetch one file into the local cache and then either open it or
 * share it. Each page builds a step that extends the cached-file download with one more update
 * item, CDatenaktualisierungBase_ExecuteFile. That item waits until the download is no longer
 * running or waiting. It then resolves the cached file, and if the file exists it sets
 * m_bCanCallExecute and keeps the handle in m_LokalFile. The pages and the step read that flag to
 * decide whether to open or share the file, and to let the wizard close or go back without the
 * base checks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;
using Xamarin.Forms;

namespace WebServerBase.Base
{
	internal class CAssistentMainPage_Aktualisierung_DownloadAndExecute : CAssistentMainPage_Aktualisierung
	{
		private String m_Filename;
		private String m_CacheType;

		private CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute;
		/// <summary>
		/// The base is given a null factory because the step needs this page as its parent; it is
		/// built here and then registered.
		/// </summary>
		public CAssistentMainPage_Aktualisierung_DownloadAndExecute(String _Filename, String _CacheType) : base(null, false, false)
		{
			m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute = new CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute(_Filename, _CacheType, this);
			SetDatenaktualisierung(m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute, false, false);
			m_Filename = _Filename;
			m_CacheType = _CacheType;
		}

		/// <summary>
		/// When the file is ready, the page opens it and then removes itself from the navigation
		/// stack directly, instead of running the base close. Otherwise the base close runs as
		/// usual.
		/// </summary>
		protected async override Task CloseNow()
		{
			if (m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute.m_DatenaktualisierungBase_ExecuteFile.m_bCanCallExecute)
			{
				await CSonstigeDateienverwaltung.ExecuteFile(this, m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute.m_DatenaktualisierungBase_ExecuteFile.m_LokalFile);
				Navigation.RemovePage(this);
			}
			else
			{
				await base.CloseNow();
			}
		}
	}

	internal class CAssistentMainPage_Aktualisierung_DownloadAndShare : CAssistentMainPage_Aktualisierung
	{
		private String m_Filename;
		private String m_CacheType;

		private CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute;
		public CAssistentMainPage_Aktualisierung_DownloadAndShare(String _Filename, String _CacheType) : base(null, false, false)
		{
			m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute = new CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute(_Filename, _CacheType, this);
			SetDatenaktualisierung(m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute, false, false);
			m_Filename = _Filename;
			m_CacheType = _CacheType;
		}

		/// <summary>
		/// Shares the file only when it is ready, and runs the base close in every case.
		/// </summary>
		protected async override Task CloseNow()
		{
			if (m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute.m_DatenaktualisierungBase_ExecuteFile.m_bCanCallExecute)
			{
				await CSonstigeDateienverwaltung.ShareFile(this, m_AssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute.m_DatenaktualisierungBase_ExecuteFile.m_LokalFile);
			}
			await base.CloseNow();
		}
	}

	/// <summary>
	/// A local-only update item, so access rights always pass and no connection or access test is
	/// requested.
	/// </summary>
	internal class CDatenaktualisierungBase_ExecuteFile : CDatenaktualisierungBase
	{
		internal Datenaktualisierung.CDatenaktualisierung_UpdateCachedFile m_Update;
		private String m_Dokument;
		private String m_CacheType;
		internal Acr.IO.IFile m_LokalFile;
		internal bool m_bCanCallExecute = false;

		public CDatenaktualisierungBase_ExecuteFile(String _Dokument, String _CacheType, Datenaktualisierung.CDatenaktualisierung_UpdateCachedFile _Update, CAssistentSchritt_DatenaktualisierungBase _Parent) : base(_Parent)
		{
			m_Dokument = _Dokument;
			m_CacheType = _CacheType;
			m_Update = _Update;
		}

		public override string GetBezeichnung()
		{
			return "lokale Datei starten";
		}

		public override string GetStatus()
		{
			// While the item waits to start, its status reads "warte auf Server-Check" in place of
			// the base status. The document's file name is always appended on a second line.
			return (((m_Status == T_DatenaktualisierungStatus.WarteAufStart) ? "warte auf Server-Check" : base.GetStatus()) + "\n") + CFileHelper.GetFilename(m_Dokument);
		}

		protected override bool CanStartTaskNow()
		{
			// The item starts only from WarteAufStart or Cancelled, and only while the download
			// item is neither running nor waiting. This orders it after the download.
			if (m_Status != T_DatenaktualisierungStatus.WarteAufStart && ((m_Status == T_DatenaktualisierungStatus.Cancelled) == false))
			{
				return false;
			}
			if (m_Update.IstRunningOderWartestellung())
			{
				return false;
			}
			return true;
		}

		protected override bool HabeZugangsrecht()
		{
			return true;
		}

		protected override bool NeedForStart_Verbindungstest()
		{
			return false;
		}

		protected override bool NeedForStart_Zugangsrecht()
		{
			return false;
		}

		protected override CSuccessResult DoAktualisierung()
		{
			// A missing file yields an error result and leaves m_bCanCallExecute false, so both
			// pages fall back to their normal close.
			m_LokalFile = CSonstigeDateienverwaltung.GetFileFromLokalCache(m_Dokument, m_CacheType);
			if (m_LokalFile.Exists == false)
			{
				return CSuccessResult.Fehler("Datei wurde nicht heruntergeladen und kann nicht gestartet werden.");
			}
			m_bCanCallExecute = true;
			return CSuccessResult.OK();
		}

		protected override CDatenaktualisierungNetworkProperty GetNetwork()
		{
			return CDatenaktualisierungNetworkProperty.Always;
		}
	}

	internal class CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute : CAssistentSchritt_Datenaktualisierung_UpdateCachedFile
	{
		/// <summary>
		/// Assigned in AppendAktualisierungen; the overrides below read it, so they rely on that
		/// method having run.
		/// </summary>
		internal CDatenaktualisierungBase_ExecuteFile m_DatenaktualisierungBase_ExecuteFile;

		public CAssistentSchritt_Datenaktualisierung_UpdateCachedFileAndExecute(String _Dokument, String _CacheType, CAssistentMainPage _Parent) : base(_Dokument, _CacheType, _Parent)
		{

		}

		protected override bool CanCloseDatenaktualisierung()
		{
			// The base check still runs, but once the file is ready, closing is allowed whatever
			// the base reports.
			bool Ret = base.CanCloseDatenaktualisierung();
			if (m_DatenaktualisierungBase_ExecuteFile.m_bCanCallExecute)
			{
				return true;
			}
			return Ret;
		}

		public override Task<CSuccessResult> OnLeaveBackward()
		{
			if (m_DatenaktualisierungBase_ExecuteFile.m_bCanCallExecute)
			{
				return Task.FromResult(CSuccessResult.OK());
			}
			return base.OnLeaveBackward();
		}

		protected override void AppendAktualisierungen(List<CDatenaktualisierungBase> Array)
		{
			base.AppendAktualisierungen(Array);
			// Appended after the base items, so the item follows the download it waits on.
			Array.Add(m_DatenaktualisierungBase_ExecuteFile = new CDatenaktualisierungBase_ExecuteFile(m_Dokument, m_CacheType, m_Datenaktualisierung_UpdateCachedFile, this));
		}
	}
}
