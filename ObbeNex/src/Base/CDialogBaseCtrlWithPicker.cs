/*
 * Dialog base that tracks the wheel pickers made through CreateWheelPicker. It adds their touch
 * effect in OnShow and removes it in OnClose; pickers created any other way are not tracked.
 */
using System.Collections.Generic;
using ObbeNex.Controls;

namespace ObbeNex.Base
{
	/// <summary>
	/// Summary description for CDialogBaseWithPicker.
	/// </summary>
	public class CDialogBaseCtrlWithPicker : CDialogBaseCtrl
	{
		List<CWheelPicker>	m_PickerList = new List<CWheelPicker>();
		public CDialogBaseCtrlWithPicker( string _Title, bool bEmbedInScrollView = true ) : base( _Title, bEmbedInScrollView)
		{
		}

		/// <summary>
		/// Create pickers here rather than with new, so they are included in the show and close
		/// handling.
		/// </summary>
		public CWheelPicker CreateWheelPicker( int _nCurIndex, CWheelPickerData _Data )
		{
			CWheelPicker p = new CWheelPicker( _nCurIndex, _Data );
			m_PickerList.Add( p );
			return p;
		}

		public override void OnClose()
		{
			base.OnClose();
			foreach ( CWheelPicker p in m_PickerList )
			{
				p.RemoveTouchEffekt();
			}
		}

		public override void OnShow()
		{
			base.OnShow();
			foreach ( CWheelPicker p in m_PickerList )
			{
				p.AddTouchEffekt();
			}
		}

	}
}
