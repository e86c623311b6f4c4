/*
 * Shows a fixed palette of colors as rows that display only their background color. Executing a
 * row raises OnSelItem with that row's color. CDialogColorPicker subscribes to this event to
 * update its preview.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Controls;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
	/// <summary>
	/// Description for CDialogColorPicker_SimpleListEntry.
	/// </summary>
	public class CDialogColorPicker_SimpleListEntry : CSimpleListEntry
	{
		/// <summary>
		/// Read by the list view when an entry is executed, as well as used for drawing the row.
		/// </summary>
		internal Color m_Color;

		public CDialogColorPicker_SimpleListEntry( Color _Color )
		{
			m_Color = _Color;
		}

		protected override string GetText()
		{
			// The text is empty, so a row shows nothing but its color.
			return "";
		}

		/// <summary>
		/// The row background is the entry's own color, which is what the user sees and picks.
		/// </summary>
		protected override Color GetBkColor()
		{
			return m_Color;
		}
	}
	/// <summary>
	/// Description for CDialogColorPickerListView.
	/// </summary>
	public class CDialogColorPickerListView : MFListView<CDialogColorPicker_SimpleListEntry>
	{
		protected CDialogBaseCtrl		m_Parent;

		public event EventHandler< Color> OnSelItem;

		/// <summary>
		/// The order of the Add calls below is the order of the rows.
		/// </summary>
		public List<CDialogColorPicker_SimpleListEntry>	m_Values = new List<CDialogColorPicker_SimpleListEntry>();

		public CDialogColorPickerListView( CDialogBaseCtrl _Parent )
		{
			VerticalOptions = LayoutOptions.FillAndExpand;

			m_Parent = _Parent;

			// Each entry is built with Color.FromRgb from integer channels in 0..255; the leading
			// zeros are only layout, because C# has no octal literals.
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 000, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 040, 040, 040 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 102, 102, 102 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 127, 127, 127 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 192, 192, 192 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 255, 255 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 165, 042, 000 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 064, 064 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 085, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 000, 094 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 000, 139 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 075, 000, 130 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 139, 000, 000 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 104, 032 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 139, 139, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 147, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 056, 142, 142 ) ) );

			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 000, 255 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 123, 123, 192 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 000, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 173, 091 ) ) );

			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 050, 205, 050 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 060, 179, 113 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 127, 255, 212 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 125, 158, 192 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 128, 000, 128 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 192, 203 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 215, 000 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 255, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 000, 255, 000 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 064, 224, 208 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 192, 255, 255 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 072, 000, 072 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 228, 225 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 210, 180, 140 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 255, 255, 224 ) ) );
		  
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 152, 251, 152 ) ) );
			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 175, 238, 238 ) ) );

			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 104, 131, 139 ) ) );

			m_Values.Add( new CDialogColorPicker_SimpleListEntry( Color.FromRgb( 230, 230, 250 ) ) );

			// Uneven rows are off, so every row takes RowHeight, which is 1.5 times the control
			// font size and matches the preview box in CDialogColorPicker.
			HasUnevenRows = false;
			// The cast truncates: a font size of 15 gives 22.5 and a row height of 22.
			RowHeight = (int)(1.5 * CCommon.DefaultCtrlFontSize);
			// The palette is handed to the base list view as its full set of entries.
			SetGesamtArray( m_Values );
			// Rows use the shared CSimpleListEntry template with no line wrapping.
			ItemTemplate = CSimpleListEntry.CreateDataTemplate( LineBreakMode.NoWrap );
		}

		protected override void Execute( CDialogColorPicker_SimpleListEntry Item )
		{
			// With no subscriber nothing happens; in CDialogColorPicker a pick only changes the
			// preview until OK is pressed.
			OnSelItem?.Invoke( this, Item.m_Color );
		}



	}
}
