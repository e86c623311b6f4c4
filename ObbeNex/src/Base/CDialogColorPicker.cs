/*
 * Color selection dialog: picking a list entry only updates the preview box. The chosen color is
 * reported through OnSelItem when the dialog is closed with OK, so cancelling reports nothing.
 */
using System;
using System.Threading.Tasks;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.Base
{
	/// <summary>
	/// Summary description for CDialogColorPicker.
	/// </summary>
	public class CDialogColorPicker : CDialogBaseCtrl
	{
		CDialogColorPickerListView	m_ListView;
		BoxView	m_CurrentCtrl;

		public event EventHandler<Color> OnSelItem;

		public CDialogColorPicker( Color	CurrentClr, String _Title ) : base( _Title, false )
		{
			var content = GetMainContent();
			content.Children.Add( CCommon.CreateTextLabel( "Aktuell:" ) ); 
			// The box height matches the list's row height of 1.5 times the control font size.
			m_CurrentCtrl = new BoxView { Color = CurrentClr, HeightRequest = 1.5 * CCommon.DefaultCtrlFontSize };
			content.Children.Add( m_CurrentCtrl ); 
			content.Children.Add( CCommon.CreateTextLabel( "Verfügbar:" ) );
			m_ListView = new CDialogColorPickerListView( this );
			m_ListView.OnSelItem += OnSelColorItem;
			m_ListView.AddTo( content );
		}

		void OnSelColorItem( Object sender, Color e )
		{
			m_CurrentCtrl.Color = e;
		}

		public override Task<CSuccessResult> CanCloseDialogWithOK()
		{
			// Reports the preview color even if it was never changed.
			OnSelItem?.Invoke( this, m_CurrentCtrl.Color );
			return Task.FromResult( CSuccessResult.OK() );
		}
	}
}
