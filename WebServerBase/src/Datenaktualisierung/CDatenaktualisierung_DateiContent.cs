using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ObbeNex.Download;
using ObbeNex.Base;

namespace WebServerBase.Datenaktualisierung
{
	/// <summary>
	/// Lädt Dateien vom WebServer
	/// </summary>
	public abstract class CDatenaktualisierung_DateiContent : CDatenaktualisierung<DownloadTask.CDownloadTaskWebServer_DateiContent>
	{
		/// <summary>
		/// Gibt die WebServer XML Daten zurück
		/// </summary>
		protected abstract WebServerDataXml.CWebServerDataXml GetWebServerDataXml(ObbeNex.Download.CDownloadTask Task);

		/// <summary>
		/// Eine Datei wurde geladen
		/// </summary>
		protected abstract CSuccessResult OnDataLoaded(DownloadTask.CDownloadTaskWebServer_DateiContent DownloadTask, String FName);

		/// <summary>
		/// Abgefragt werden soll
		/// </summary>
		public bool m_bFromDokumentenAnhang;

		/// <summary>
		/// Gibt das abzufragende Command an
		/// </summary>
		public abstract String GetCommand();

		/// <summary>
		/// Aktuelle Datei
		/// </summary>
		private String m_CurFName = "";

		/// <summary>
		/// Zusätzlicher progresstext
		/// </summary>
		protected String m_ZusatzProgressText;

		/// <summary>
		/// Dateilisteklasse
		/// </summary>
		protected CDatenaktualisierung_Dateiliste m_Dateiliste;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public CDatenaktualisierung_DateiContent(Assistenten.CAssistentSchritt_DatenaktualisierungBase _Parent, CDatenaktualisierung_Dateiliste _Dateiliste) : base(_Parent)
		{
			m_Dateiliste = _Dateiliste;
		}

		/// <summary>
		/// Gibt das zur Klasse gehörende Protokoll zurück.
		/// </summary>
		protected abstract override CDatenaktualisierungNetworkProperty GetNetwork();

		/// <summary>
		/// Erstellt den Download
		/// </summary>
		/// <returns></returns>
		protected override DownloadTask.CDownloadTaskWebServer_DateiContent CreateDownloadTask()
		{
			// The task captures m_CurFName at creation, so DoAktualisierung must set the name
			// before the base run creates the task; each call handles one file.
			DownloadTask.CDownloadTaskWebServer_DateiContent Task = new DownloadTask.CDownloadTaskWebServer_DateiContent(GetCommand(), m_CurFName, this);

			Task.m_Data = GetWebServerDataXml(Task);

			return (Task);
		}

		/// <summary>
		/// Prüft ob aktualisiert werden kann
		/// </summary>
		protected override bool CanStartTaskNow()
		{
			if (!base.CanStartTaskNow())
				return (false);

			// While the file list is still loading or queued, this step does not start and reports
			// no error, so it can be tried again later.
			if (m_Dateiliste.IstRunningOderWartestellung())
				return (false);

			// A failed file list ends this step with an error status instead of downloading files
			// that may not be listed.
			if (m_Dateiliste.IstFehlgeschlagen())
			{
				OnNewStatus(T_DatenaktualisierungStatus.Fehler, "Dateiliste nicht geladen");
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Führt die Aktualisierung für eine Datei durch
		/// </summary>
		public CSuccessResult DoAktualisierung(String FName)
		{
			// Must come before the base call, because task creation, progress text and
			// OnDataLoaded all read the current file name.
			m_CurFName = FName;
			return (base.DoAktualisierung());
		}

		/// <summary>
		/// Setzt den Progresstext und den Progress mit Zusatzinfo
		/// </summary>
		public override void SetProgress(int Prozent, String HinweisText)
		{
			StringBuilder sb = new StringBuilder();

			// The extra text and its separating space are left out when null, empty or whitespace,
			// giving e.g. "a.xml: 50%".
			if (!String.IsNullOrWhiteSpace(m_ZusatzProgressText))
			{
				sb.Append(m_ZusatzProgressText);
				sb.Append(" ");
			}

			sb.Append(m_CurFName);
			sb.Append(": ");
			sb.Append(HinweisText);

			base.SetProgress(Prozent, sb.ToString ());
		}

		/// <summary>
		/// Eine Datei wurde geladen
		/// </summary>
		protected override CSuccessResult OnDataLoaded(DownloadTask.CDownloadTaskWebServer_DateiContent DownloadTask)
		{
			// Passes the file name of the current run to the subclass, which has no other way to
			// tell which file was loaded.
			return (OnDataLoaded(DownloadTask, m_CurFName));
		}

		/// <summary>
		/// Erstellt die POST-Daten
		/// </summary>
		public virtual void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
		{
		}
	}
}
