/*
 * Dialog base with an on/off button at the top and a content area that is visible only while the
 * switch is on. Subclasses store the state, build the content and validate it. The content is
 * created on the first OnShow and added below the button.
 */
using System.Threading.Tasks;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
	/// <summary>
	/// Summary description for CDialogBaseCtrl_OnOffBase.
	/// </summary>
	public abstract class CDialogBaseCtrl_OnOffBase : CDialogBaseCtrl
	{
		public System.Action OnOK;

		View m_ContentView;

		CStartButton m_OnOffButton;
		protected abstract bool IsOn();
		protected abstract void SetOnOff( bool bOn );

		protected abstract View CreateContentView();

		protected abstract CSuccessResult CheckData();

		public CDialogBaseCtrl_OnOffBase( string _Title, bool bEmbedInScrollView = true )
			: base( _Title, bEmbedInScrollView )
		{
			m_OnOffButton = new CStartButton( "", OnSelOnOff, null );
			Add( m_OnOffButton.GetMainView( null ) );
		}

		void OnSelOnOff()
		{
			SetOnOff( !IsOn() );
			UpdateVisibility();
		}

		void UpdateVisibility()
		{
			bool bOn = IsOn();
			// The button has an empty label until the first OnShow calls this.
			m_OnOffButton.m_Bezeichnung = bOn ? "an" : "aus";
			if ( m_ContentView != null )
			{
				if ( m_ContentView.IsVisible != bOn )
				{
					m_ContentView.IsVisible = bOn;
				}
			}
		}

		public override void OnShow()
		{
			if ( m_ContentView == null )
			{
				m_ContentView = CreateContentView();
				Add( m_ContentView );
			}
			UpdateVisibility();
			base.OnShow();
		}

		public override Task<CSuccessResult> CanCloseDialogWithOK()
		{
			// Data is checked only while the switch is on; OnOK runs only when the check passes or
			// the switch is off.
			if ( IsOn() )
			{
				var res = CheckData();
				if ( !CSuccessResult.Success( res ) )
				{
					return Task.FromResult( res );
				}
			}

			OnOK?.Invoke();
			return Task.FromResult( CSuccessResult.OK() );
		}



	}
}
