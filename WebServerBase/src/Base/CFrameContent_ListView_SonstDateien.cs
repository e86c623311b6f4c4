/*
 * Lists other files by name; selecting one downloads it into the given cache type and then opens
 * it. The download goes through CNachladenDateiTaskHelper. It builds and runs the task only when
 * the connection type is the web server, and otherwise shows a warning instead. The delegate form
 * keeps the task from being created at all when the check fails.
 */
using System;
using System.Collections.Generic;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using WebServerBase.Datenaktualisierung;
using WebServerBase.XMLElement;
using Xamarin.Forms;

namespace WebServerBase.Base
{
	public class CFrameContent_ListView_SonstDateien : CFrameContent_ListView_String
	{
		String m_CacheType;

		public CFrameContent_ListView_SonstDateien(PageBaseWithProgress _Parent, string _CacheType, List<String> SonstDateien, string _FrameTitle) : base(_Parent, _FrameTitle)
		{
			m_CacheType = _CacheType;
			foreach(String Doku in SonstDateien)
			{
				m_Data.Add(new CFrameContent_ListView_StringData_SonstDateien(Doku));
			}
		}

		/// <summary>
		/// An async void event handler, so exceptions from the download page are not returned to
		/// the list control.
		/// </summary>
		protected async override void OnItemSelected(CFrameContent_ListView_StringData Item)
		{
			await CNachladenDateiTaskHelper.Starte(m_Parent, () => CSonstigeDateienverwaltung.DownloadAndExecuteFile(m_Parent, Item.m_Data, m_CacheType));
		}
	}

	public static class CNachladenDateiTaskHelper
	{
		public delegate System.Threading.Tasks.Task T_CreateTask();

		public static System.Threading.Tasks.Task Starte(PageBaseWithProgress Parent, T_CreateTask CreateTask)
		{
			if(WebServerBase.Zugangsdaten.CZugangsdaten.IstVerbindungsTypWebServer == false)
			{
				return Parent.DisplayAlert("Achtung", "Das nachträgliche Herunterladen von Dateien funtkioniert nur in Verbindung mit dem MF WebServer.", "OK");
			}
			return CreateTask();
		}
	}
}
