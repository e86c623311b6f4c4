/*
 * Keeps per-type local file caches under the app data folder and opens or shares a cached file,
 * and also defines the wizard page that hosts a single data-update step. DownloadAndExecuteFile
 * and DownloadAndShareFile push a page of that kind. Its step fetches the file into the cache, and
 * on close the page calls ExecuteFile or ShareFile. Cache paths are "FileCache", a directory
 * separator, then the cache type. LoescheAlteCacheDateien trims each cache by last write time.
 * ExecuteFile chooses a viewer by the local file's extension and falls back to trying an image
 * decode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using Acr.IO;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.AlmeNo;
using ObbeNex.PDF;
using ObbeNex.Pages;
using ObbeNex.SoundRecording;
using SkiaSharp;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace WebServerBase.Assistenten
{
	/// <summary>
	/// A wizard page that hides its forward and back buttons and shows the back button again only
	/// while its update step reports zero running tasks.
	/// </summary>
	public class CAssistentMainPage_Aktualisierung : ObbeNex.AssistentBase.CAssistentMainPage
	{
		public delegate CAssistentSchritt_Datenaktualisierung T_CreateDatenaktualisierung(CAssistentMainPage_Aktualisierung Parent);

		protected CAssistentSchritt_Datenaktualisierung m_Datenaktualisierung;

		/// <summary>
		/// The factory receives this page so the step can refer to its parent. A null factory lets
		/// a subclass build its step later and register it with SetDatenaktualisierung.
		/// </summary>
		public CAssistentMainPage_Aktualisierung(T_CreateDatenaktualisierung CreateDatenaktualisierung, bool bResetAll, bool bIgnoreMeteredOderAusgeschaltet)
		{
			if (CreateDatenaktualisierung != null)
			{
				SetDatenaktualisierung(CreateDatenaktualisierung(this), bResetAll, bIgnoreMeteredOderAusgeschaltet);
			}
			m_ButtonLast.IsVisible = false;
			m_ButtonNext.IsVisible = false;
		}

		/// <summary>
		/// Sets the reset and metered/off flags before the step joins m_Schritte. It also
		/// subscribes to the step's task-count event so button visibility follows the running
		/// tasks.
		/// </summary>
		protected void SetDatenaktualisierung(CAssistentSchritt_Datenaktualisierung Datenaktualisierung, bool bResetAll, bool bIgnoreMeteredOderAusgeschaltet)
		{
			m_Datenaktualisierung = Datenaktualisierung;
			m_Datenaktualisierung.m_bResetAll = bResetAll;
			m_Datenaktualisierung.m_bIgnoreMeteredOderAusgeschaltet = bIgnoreMeteredOderAusgeschaltet;
			m_Datenaktualisierung.m_OnCountRunningTasksChanged += delegate (object o, CountTasksInfo CountInfo)
			{
				OnCountRunningTasksChanged(CountInfo);
			};
			m_Schritte.Add(m_Datenaktualisierung);
		}

		private void OnCountRunningTasksChanged(CountTasksInfo CountInfo)
		{
			// The task-count event can be raised off the UI thread, so the button change and
			// relayout are marshalled to the main thread.
			Device.BeginInvokeOnMainThread(delegate
			{
				m_ButtonLast.IsVisible = CountInfo.CountRunning == 0;
				UpdateLayout();
			});
		}

		public override void OnStopApplicationNow()
		{
			// Expects SetDatenaktualisierung to have run, either from the constructor or from a
			// subclass.
			m_Datenaktualisierung.DoCancelNow();
			base.OnStopApplicationNow();
		}

		/// <summary>
		/// Appends the two instruction lines for syncing with the PC converter. Subclasses may
		/// override it to add or replace lines.
		/// </summary>
		public virtual void GetHandlungsanweisungSyncMitPCMobilKonverter(List<string> Anweisungen)
		{
			Anweisungen.Add("Starten Sie am PC den MF MobilKonverter");
			Anweisungen.Add("und wählen Sie \"Starte Datenabgleich\".");
		}
	}
}
namespace WebServerBase.Base
{
	public static class CSonstigeDateienverwaltung
	{
		/// <summary>
		/// Upper bound used by LoescheAlteCacheDateien; the loop stops below it, so at most 19
		/// files are left.
		/// </summary>
		private const int MaxCacheSize = 20;
		public const String CacheType_IntMail = "IntMail";
		public const String CacheType_Dokumente = "Dok";
		public const String CacheType_Kunden = "Knd";

		public static String GetRelAppDataSubDir(String CacheType)
		{
			StringBuilder BigSB = new StringBuilder();
			BigSB.Append("FileCache");
			ObbeNex.Base.CPathHelper.AnhaengenDirEnde(BigSB);
			BigSB.Append(CacheType);
			return BigSB.ToString();
		}

		public static IDirectory GetCacheDirectory(String CacheType)
		{
			return Acr.IO.FileSystem.Current.AppData.CreateSubdirectory(GetRelAppDataSubDir(CacheType));
		}

		private static int CompareDate(IFile Item1, IFile Item2)
		{
			return CCompare.Compare(Item1.LastWriteTime, Item2.LastWriteTime);
		}

		/// <summary>
		/// Sorts the cache files by last write time and removes the front entry until fewer than 20
		/// remain. For example, 25 files lose 6 and keep 19. A failed delete is ignored, but the
		/// entry still leaves the list, so the loop always ends.
		/// </summary>
		public static async Task LoescheAlteCacheDateien(PageBaseWithProgress Parent, String CacheType)
		{
			IDirectory CacheDirectory = GetCacheDirectory(CacheType);
			List<IFile> Files = new List<IFile>();
			Files.AddRange(await CacheDirectory.GetFilesAsync());
			Files.Sort(CompareDate);
			while (Files.Count >= MaxCacheSize)
			{
				IFile OldestFile = Files[0];
				Files.RemoveAt(0);
				try
				{
					OldestFile.DeleteIfExists();
				}
				catch (Exception)
				{
				}
			}
		}

		private static String ConvertServerFilenameToLokalFilename(String Filename)
		{
			// A server name with the MFForm extension gets ".pdf" appended, case-insensitively.
			// For example, "Plan.MFForm" becomes "Plan.MFForm.pdf".
			if (ObbeNex.Base.CCompare.CompareNoCase(CFileHelper.GetExtension(Filename), "MFForm") == 0)
			{
				return Filename + ".pdf";
			}
			return Filename;
		}

		/// <summary>
		/// Only the file-name part of the server name is used, after the MFForm mapping. Callers
		/// check Exists on the returned handle.
		/// </summary>
		public static IFile GetFileFromLokalCache(String Filename, String CacheType)
		{
			return GetCacheDirectory(CacheType).CreateFile(ConvertServerFilenameToLokalFilename(CFileHelper.GetFilename(Filename)));
		}

		private static Task<bool> DownloadFile(PageBaseWithProgress Parent, string DownloadURL, IFile LokalFile)
		{
			return Task.FromResult(false);
		}

		public static Task DownloadAndExecuteFile(PageBaseWithProgress Parent, String Filename, String CacheType)
		{
			return Parent.StartNewPage(new CAssistentMainPage_Aktualisierung_DownloadAndExecute(Filename, CacheType), true);
		}

		public static Task DownloadAndShareFile(PageBaseWithProgress Parent, String Filename, String CacheType)
		{
			return Parent.StartNewPage(new CAssistentMainPage_Aktualisierung_DownloadAndShare(Filename, CacheType), true);
		}

		/// <summary>
		/// Runs a full SkiaSharp decode on a worker thread. The result is false on any exception,
		/// on null data or on an image that fails to decode.
		/// </summary>
		private static async Task<bool> IsSupportedImageFile(IFile LokalFile)
		{
			bool bSupport = false;
			await Task.Run(delegate
			{
				try
				{
					using (System.IO.Stream stream = LokalFile.OpenRead())
					using (SKData data = SKData.Create(stream))
					{
						if (data != null)
						{
							using (SKImage image = SKImage.FromEncodedData(data))
							{
								if (image != null)
								{
									bSupport = true;
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
			});
			return bSupport;
		}

		public static async Task ShareFile(PageBaseWithProgress Parent, IFile LokalFile)
		{
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
			// On iOS tablets the share sheet is shown as a popover and needs a source rectangle. A
			// zero-size rectangle at (0, 20) anchors it near the top-left, and other platforms
			// pass Rectangle.Empty.
			if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Idiom == DeviceIdiom.Tablet)
			{
				rect = new System.Drawing.Rectangle(0, 20, 0, 0);
			}
			await Share.RequestAsync(new ShareFileRequest
			{
				Title = LokalFile.Name,
				File = new ShareFile(LokalFile.FullName),
				PresentationSourceBounds = rect
			});
		}

		/// <summary>
		/// Checks sound, then PDF/MFForm, then AlmeNo and OblaBex by extension; only after that does
		/// it try to decode the file as an image. The extension comes from the local name, so a
		/// cached MFForm ends in "pdf".
		/// </summary>
		public static async Task ExecuteFile(PageBaseWithProgress Parent, IFile LokalFile)
		{
			string Extension = CFileHelper.GetExtension(LokalFile.Name);
			if (CSoundRecording.SupportExtension(Extension))
			{
				await Parent.StartNewPage(new PageSoundPlayback(LokalFile.FullName), true);
			}
			else if (CCompare.CompareNoCase(Extension, "PDF") == 0 || CCompare.CompareNoCase(Extension, "MFForm") == 0)
			{
				await CPDFViewerHelper.ShowPDF(Parent, LokalFile.FullName);
			}
			else if (CCompare.CompareNoCase(Extension, "AlmeNo") == 0)
			{
				await new CMFDokuDoc().OpenDocument(Parent, LokalFile);
			}
			else if (CCompare.CompareNoCase(Extension, "OblaBex") == 0)
			{
				await new CMFScanDoc().OpenDocument(Parent, LokalFile);
			}
			else if (await IsSupportedImageFile(LokalFile))
			{
				await Parent.StartNewPage(new PageGrafikFromFile(LokalFile.FullName), true);
			}
			else
			{
				// Reached when no extension matched and the image decode failed; the alert shows
				// the file name.
				await Parent.DisplayAlert("Datei kann nicht geöffnet werden.", LokalFile.Name, "OK");
			}
		}
	}
}
