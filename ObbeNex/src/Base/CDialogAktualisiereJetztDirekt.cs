/*
 * Builds the manual update dialog. It shows the time of the last update and two buttons, one for
 * an incremental and one for a complete download. A framed warning is added above the buttons when
 * some entries have automatic update switched off, or when some would use a costly network and the
 * current network is metered. Either button closes the dialog and starts the update on the parent
 * page with those warnings overridden, because the user chose to go ahead.
 */
using System.Collections.Generic;
using PlattformSpecific.Download;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
	/// <summary>
	/// Description for CDialogAktualisiereJetztDirekt.
	/// </summary>
	public class CDialogAktualisiereJetztDirekt : CDialogBaseCtrl
	{
		PageBaseWithProgress	m_Parent;
		IAktualisierungDirect	m_AktualisierungDirect;
		public CDialogAktualisiereJetztDirekt( PageBaseWithProgress _Parent, IAktualisierungDirect _AktualisierungDirect )
			: base( "Aktualisierung", false )
		{
			m_Parent = _Parent;
			m_AktualisierungDirect = _AktualisierungDirect;

			// A missing time is shown as "n.v.".
			string sVorher = m_Parent.GetDatenstandTime();

			if ( sVorher == null )
				sVorher = "n.v.";

			int iGesamt, iCostlyNetwork, iDownloadOff;
			// The total count is not used here; only the other two decide which warnings appear.
			m_AktualisierungDirect.GetCount( out iGesamt, out iCostlyNetwork, out iDownloadOff );

			List<string> arrNote = new List<string>();
			if ( iDownloadOff > 0 )
			{
				arrNote.Add( "autom. Aktualisierung ist ausgeschaltet" );
			}

			if ( iCostlyNetwork > 0 && CDownloadManager.Current.IsCurrentNetworkMetered() )
			{
				arrNote.Add( "Aktuelles Netzwerk ist kostenpflichtig. Für Datendownload fallen evtl. Gebühren / Verbrauch Freivolumen an." );
			}


			// All notes share one label next to a single warning icon, joined by line breaks.
			if ( arrNote.Count > 0 )
			{
				var imgWarnung = CCommon.CreateShortcutImage( "warnung.png", (Command)null );
				imgWarnung.BackgroundColor = Color.Transparent;
				var lb = CCommon.CreateTextLabel( arrNote[ 0 ] );
				lb.VerticalOptions = LayoutOptions.FillAndExpand;
				lb.VerticalTextAlignment = TextAlignment.Center;
				for ( int i = 1; i < arrNote.Count; i++ )
				{
					lb.Text = lb.Text + "\n" + arrNote[ i ];
				}
				var X = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal };
				X.Children.Add( imgWarnung );
				X.Children.Add( lb );


				var rahmen = new Frame { Content = X, BorderColor = MFColors.m_MFBlau, BackgroundColor = MFColors.m_ColorWindowBackground, CornerRadius = 5, Padding = 5 };
				Add( rahmen );

				Add( CCommon.CreateTextLabel( " " ) );
			}

			string sAktualisierenBez = "Aktualisieren";
			string sKomplettAktualisierenBez = "Komplettdownload";
			// When any warning is shown, the buttons read "Trotzdem …" to make clear that pressing
			// them overrides it.
			if ( arrNote.Count > 0 )
			{
				sAktualisierenBez = "Trotzdem aktualisieren";
				sKomplettAktualisierenBez = "Trotzdem Komplettdownload";
			}

			Add( CCommon.CreateTextLabel( "Letzte Aktualisierung: " + sVorher ) );
			Add( new CStartButton( sAktualisierenBez, () => { OnAktualisieren( false ); }, null ).GetMainView( null ) );
			Add( new CStartButton( sKomplettAktualisierenBez, () => { OnAktualisieren( true ); }, null ).GetMainView( null ) );
		}
		/// <summary>
		/// There is no OK button, because both action buttons close the dialog themselves.
		/// </summary>
		public override bool HasOKButton()
		{
			return false;
		}

		void OnAktualisieren( bool bResetAll )
		{
			m_Parent.CloseDialog( true );
			bool bIgnoreMeteredOderAusgeschaltet = true;
			m_Parent.DoAktualisierungDirect( bResetAll, bIgnoreMeteredOderAusgeschaltet );
		}

	}
}
