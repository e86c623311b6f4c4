using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ObbeNex.Base;
using PlattformSpecific.Download;
using WebServerBase.Assistenten;

namespace WebServerBase.Datenaktualisierung
{
	/// <summary>
	/// One job of an update step. The step's watchdog calls StarteTask every 250 ms; a job waiting
	/// for its start checks its conditions there and then runs DoAktualisierung on a worker thread.
	/// All status changes are applied on the watchdog thread (OnNewStatus queues them).
	/// </summary>
	public abstract class CDatenaktualisierungBase : IDatenaktualisierungBase, IDownloadImmediateProgress
	{
		/// <summary>
		/// At most this many jobs of one step run at the same time.
		/// </summary>
		private const int MaxAnzahlParallel = 3;

		protected CAssistentSchritt_DatenaktualisierungBase m_Parent;
		public T_DatenaktualisierungStatus m_Status = T_DatenaktualisierungStatus.WarteAufStart;
		protected CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

		/// <summary>
		/// Error text or success message of the last end state.
		/// </summary>
		private string m_StatusText = "";
		private int m_ProgressProzent = -1;
		private string m_ProgressText = "";

		private string m_BezeichnungUrl = "";
		private string m_Url = "";
		private string m_UrlZertifikatFingerabdruck = "";

		//---------------------------------------------

		public
		CDatenaktualisierungBase(CAssistentSchritt_DatenaktualisierungBase _Parent)
		{
			m_Parent = _Parent;
		} //ctor

		//---------------------------------------------

		/// <summary>
		/// "Komplettdownload": the step's flag, set by the page after the step was created.
		/// </summary>
		protected bool m_bResetAll => m_Parent.m_bResetAll;

		public abstract string GetBezeichnung();
		protected abstract bool HabeZugangsrecht();
		/// <summary>
		/// Runs on a worker thread and may block until the work is done.
		/// </summary>
		protected abstract CSuccessResult DoAktualisierung();
		protected abstract CDatenaktualisierungNetworkProperty GetNetwork();

		//---------------------------------------------

		public virtual string
		GetStatus()
		{
			switch (m_Status)
			{
				case T_DatenaktualisierungStatus.WarteAufStart:
					return "wartet";
				case T_DatenaktualisierungStatus.InArbeit:
					lock (this)
					{
						var Text = "in Arbeit";
						if (m_ProgressProzent >= 0)
							Text += string.Format(" {0}%", m_ProgressProzent);
						if (!string.IsNullOrEmpty(m_ProgressText))
							Text += "\n" + m_ProgressText;
						return Text;
					}
				case T_DatenaktualisierungStatus.ZugangsRechtFehlt:
					return "kein Zugangsrecht";
				case T_DatenaktualisierungStatus.BeendetDaMetered:
					return "nicht ausgeführt: kostenpflichtige Verbindung";
				case T_DatenaktualisierungStatus.BeendetDaAusgeschaltet:
					return "nicht ausgeführt: ausgeschaltet";
				case T_DatenaktualisierungStatus.Fehler:
					return "Fehler: " + (string.IsNullOrEmpty(m_StatusText) ? "<unbekannter Fehler>" : m_StatusText);
				case T_DatenaktualisierungStatus.Abgeschlossen:
					return string.IsNullOrEmpty(m_StatusText) ? "erfolgreich" : m_StatusText;
				case T_DatenaktualisierungStatus.Cancelled:
					return "abgebrochen";
			} //switch
			return m_Status.ToString();
		} //GetStatus

		//---------------------------------------------

		/// <summary>
		/// Own start condition, asked only while the job waits; subclasses add theirs.
		/// </summary>
		protected virtual bool
		CanStartTaskNow()
		{
			return m_Status == T_DatenaktualisierungStatus.WarteAufStart;
		} //CanStartTaskNow

		/// <summary>
		/// Wait until one connection test of the step has succeeded.
		/// </summary>
		protected virtual bool NeedForStart_Verbindungstest() => true;

		/// <summary>
		/// Wait until the step's access-right job has ended.
		/// </summary>
		protected virtual bool NeedForStart_Zugangsrecht() => true;

		public virtual bool CanHideWennFehlgeschlagen() => false;

		//---------------------------------------------

		/// <summary>
		/// Called on the watchdog thread after each status change.
		/// </summary>
		protected virtual void
		OnStatusChanged()
		{
			// Progress belongs to one run only.
			if (m_Status != T_DatenaktualisierungStatus.InArbeit)
				SetProgress(-1, "");
		} //OnStatusChanged

		//---------------------------------------------

		/// <summary>
		/// IDownloadImmediateProgress; shown in the status while the job runs.
		/// </summary>
		public virtual void
		SetProgress(int Prozent, string HinweisText)
		{
			lock (this)
			{
				m_ProgressProzent = Prozent;
				m_ProgressText = HinweisText ?? "";
			}
		} //SetProgress

		//---------------------------------------------

		public bool IstRunningOderWartestellung()
		{
			return m_Status == T_DatenaktualisierungStatus.WarteAufStart || m_Status == T_DatenaktualisierungStatus.InArbeit;
		}

		public bool IstFehlgeschlagen()
		{
			return m_Status == T_DatenaktualisierungStatus.Fehler;
		}

		public bool IstErfolgreich()
		{
			return m_Status == T_DatenaktualisierungStatus.Abgeschlossen;
		}

		/// <summary>
		/// A job the user has no right for is skipped without counting as an error.
		/// </summary>
		public bool IstErfolgreichOderWirdIgnoriert()
		{
			return IstErfolgreich() || m_Status == T_DatenaktualisierungStatus.ZugangsRechtFehlt;
		}

		/// <summary>
		/// Every end state except success.
		/// </summary>
		public bool IstStatusFuerBeendetOhneErfolg()
		{
			return !IstRunningOderWartestellung() && !IstErfolgreich();
		}

		public bool IstGleicherStatus(CDatenaktualisierungBase Other)
		{
			return Other != null && m_Status == Other.m_Status;
		}

		//---------------------------------------------

		/// <summary>
		/// May be called from any thread; the step applies it on its watchdog thread.
		/// </summary>
		protected void
		OnNewStatus(T_DatenaktualisierungStatus Status, string Fehler)
		{
			m_Parent.OnNewStatus(new CTaskNewStatusInfo(this, Status, Fehler));
		} //OnNewStatus

		//---------------------------------------------

		public void
		SetTaskStatusNow(T_DatenaktualisierungStatus Status, string Text)
		{
			// A cancel also stops a run that started before the cancel was applied.
			if (Status == T_DatenaktualisierungStatus.Cancelled)
				cancelTokenSource.Cancel();

			m_StatusText = Text ?? "";
			m_Status = Status;
			OnStatusChanged();
		} //SetTaskStatusNow

		//---------------------------------------------

		public void
		DoCancelNow()
		{
			cancelTokenSource.Cancel();
			OnNewStatus(T_DatenaktualisierungStatus.Cancelled, "");
		} //DoCancelNow

		//---------------------------------------------

		/// <summary>
		/// Takes the address that the successful connection test used.
		/// </summary>
		public void
		SetUrlData(CDatenaktualisierung_VerbindungstestBase Verbindungstest)
		{
			SetUrlData(Verbindungstest.GetBezeichnungUrl(),
				Verbindungstest.GetSuccessUrl(), Verbindungstest.GetSuccessUrlZertifikatFingerabdruck());
		} //SetUrlData

		protected void
		SetUrlData(string Bezeichnung, string Url, string Fingerabdruck)
		{
			lock (this)
			{
				m_BezeichnungUrl = Bezeichnung ?? "";
				m_Url = Url ?? "";
				m_UrlZertifikatFingerabdruck = Fingerabdruck ?? "";
			}
		} //SetUrlData

		protected string GetUrl()
		{
			lock (this)
				return m_Url;
		}

		public string GetUrlZertifikatFingerabdruck()
		{
			lock (this)
				return m_UrlZertifikatFingerabdruck;
		}

		public string GetBezeichnungUrl()
		{
			lock (this)
				return m_BezeichnungUrl;
		}

		//---------------------------------------------

		/// <summary>
		/// Detail rows: the title in bold, then one row per line of the status.
		/// </summary>
		public void
		AddInfoZeilen(List<CAktualisierungInfoZeile> InfoZeilen)
		{
			InfoZeilen.Add(new CAktualisierungInfoZeile(GetBezeichnung() ?? "", true));
			foreach (var Zeile in GetStatus().Split('\n'))
				InfoZeilen.Add(new CAktualisierungInfoZeile(Zeile, false));
		} //AddInfoZeilen

		//---------------------------------------------

		/// <summary>
		/// Called by the watchdog; acts only while the job waits and all start conditions hold.
		/// </summary>
		public void
		StarteTask(int iCurrentRunningCount)
		{
			if (m_Status != T_DatenaktualisierungStatus.WarteAufStart)
				return;

			if (NeedForStart_Verbindungstest())
			{
				var Verbindungstests = m_Parent.GetDatenaktualisierung_Verbindungstest();
				if (Verbindungstests != null && Verbindungstests.Count > 0)
				{
					bool bErfolg = false;
					bool bLaeuft = false;
					foreach (var Test in Verbindungstests)
					{
						if (Test == null || Test == this)
							continue;
						bErfolg |= Test.IstErfolgreich();
						bLaeuft |= Test.IstRunningOderWartestellung();
					} //foreach
					if (!bErfolg)
					{
						if (!bLaeuft)
							SetTaskStatusNow(T_DatenaktualisierungStatus.Fehler, "keine Verbindung zum Server");
						return;
					} //if
				} //if
			} //if

			if (NeedForStart_Zugangsrecht())
			{
				var Zugangsrecht = m_Parent.GetDatenaktualisierung_Zugangsrecht();
				if (Zugangsrecht != null && Zugangsrecht != this && Zugangsrecht.IstRunningOderWartestellung())
					return;
			} //if

			if (!m_Parent.CanStartTaskNow(this))
				return;
			if (!CanStartTaskNow())
				return;

			if (!HabeZugangsrecht())
			{
				SetTaskStatusNow(T_DatenaktualisierungStatus.ZugangsRechtFehlt, "");
				return;
			} //if

			if (!m_Parent.m_bIgnoreMeteredOderAusgeschaltet)
			{
				var Network = GetNetwork();
				if (Network.m_Typ == T_DatenaktualisierungNetworkTyp.Never)
				{
					SetTaskStatusNow(T_DatenaktualisierungStatus.BeendetDaAusgeschaltet, "");
					return;
				} //if
				if (Network.m_Typ == T_DatenaktualisierungNetworkTyp.NotMetered && CDownloadManager.Current.IsCurrentNetworkMetered())
				{
					SetTaskStatusNow(T_DatenaktualisierungStatus.BeendetDaMetered, "");
					return;
				} //if
			} //if

			if (iCurrentRunningCount >= MaxAnzahlParallel)
				return;

			var TokenSource = new CancellationTokenSource();
			cancelTokenSource = TokenSource;
			SetTaskStatusNow(T_DatenaktualisierungStatus.InArbeit, "");

			Task.Run(() =>
			{
				CSuccessResult Result;
				try
				{
					Result = DoAktualisierung();
				}
				catch (Exception e)
				{
					Result = CSuccessResult.Fehler(GetBezeichnung() + " fehlgeschlagen", e);
				}

				// A cancelled run keeps its status Cancelled.
				if (TokenSource.IsCancellationRequested)
					return;

				if (CSuccessResult.Success(Result))
					OnNewStatus(T_DatenaktualisierungStatus.Abgeschlossen, Result.SuccessMeldung);
				else
					OnNewStatus(T_DatenaktualisierungStatus.Fehler, CSuccessResult.GetFehlermeldung(Result));
			});
		} //StarteTask
	} //class
} //namespace
