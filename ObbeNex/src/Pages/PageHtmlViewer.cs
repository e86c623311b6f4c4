/*
 * Shows HTML text from a resource reader in a web view. LadeDaten_CanBlock waits for the reader's
 * load task and keeps its result. AfterLoadData_UITask passes that result to the reader's GetText
 * and sets the HTML as the view source, so it needs the load step to have run first.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.DocView;
using ObbeNex.Base;

using Plugin.Media;
using Plugin.Media.Abstractions;
using PlattformSpecific.NotificationImpl;
using SkiaSharp;
using Acr.IO;
using Xamarin.Essentials;

namespace ObbeNex.Pages
{
	public class PageHtmlViewer : CBaseView
	{
		CBaseResourceStringReader m_HtmlReader;
		private CSuccessResult m_ResultLaden;
		Xamarin.Forms.WebView m_WebView;

		public PageHtmlViewer( CBaseResourceStringReader _HtmlReader )
		{
			m_HtmlReader = _HtmlReader;

			m_WebView = new Xamarin.Forms.WebView();
			m_WebView.HorizontalOptions = LayoutOptions.FillAndExpand;
			m_WebView.VerticalOptions = LayoutOptions.FillAndExpand;
												  
			// URLs starting with "http", which covers https too, are opened outside the view and
			// cancelled inside it; errors from opening are swallowed, and other URLs navigate
			// normally.
			m_WebView.Navigating += ( object s, WebNavigatingEventArgs e ) =>
			{
				if ( e.Url.StartsWith( "http" ) )
				{
					try
					{
		                Xamarin.Forms.Device.OpenUri(new Uri(e.Url));
					}
					catch ( Exception )
					{
					}

					e.Cancel = true;
				}
			};
		}

		protected override void LadeDaten_CanBlock()
		{
			var Task = m_HtmlReader.LadeDaten();
			Task.Wait();
			m_ResultLaden = Task.Result;
		}

		protected override void AfterLoadData_UITask()
		{
			HtmlWebViewSource Source = new HtmlWebViewSource();
			Source.Html = m_HtmlReader.GetText( m_ResultLaden );
			m_WebView.Source = Source;
		}

		protected override void AddContent( bool bIsHoriz, StackLayout Parent )
		{
			Parent.Children.Add( m_WebView );
		}
	}
}
