/*
 * Supplies the per-column values that a gallery list row shows. Each row holds up to three items
 * in m_Items, and indices 0, 1 and 2 stand for the Left, Center and Right columns. The generic
 * base turns each column override into a lookup through GetSafeItem. A row with fewer items
 * therefore yields empty text, no font attributes, no image and no thumbnail for the missing
 * columns. The picture row adds selection state per column, and the directory row only changes the
 * requested image size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SkiaSharp.Views.Forms;
using SkiaSharp;

using PlattformSpecific.GalleryAccess;
using PlattformSpecific.NotificationImpl;

using ObbeNex.Base;
using ObbeNex.DataTemplates;

using Acr.IO;
using Xamarin.Essentials;
using ObbeNex.Controls;

namespace ObbeNex.GalleryAccess
{
	public class CShowGallerieLineItemPictSubDirBase<T> : CShowGallerieLineItem
		where T : CGalleryItemPictDirBase
	{
		/// <summary>
		/// Filled elsewhere; only the first three entries are read by the column overrides.
		/// </summary>
		public List<T> m_Items = new List<T>();
		public CShowGallerieLineItemPictSubDirBase()
		{
		}

		protected override bool GetHasImageLine()
		{
			return true;
		}

		/// <summary>
		/// Returns null for any index outside the list, and every column accessor relies on this to
		/// treat a short row as empty; for example, with two items, index 2 gives null.
		/// </summary>
		public T GetSafeItem( int Index )
		{
			if( ( Index < 0 ) || ( Index >= m_Items.Count ) )
				return null;
			return m_Items[Index];
		}

		String GetImageTextLine( int Index )
		{
			T TheItem = GetSafeItem( Index );
			if( TheItem == null ) return "";
			return TheItem.GetNameShort();

		}

		FontAttributes GetFontAttribute_TextLine(int Index)
		{
			T TheItem = GetSafeItem( Index );
			if( TheItem == null ) return FontAttributes.None;
			return TheItem.GetFontAttribute_TextLine();
		}

		/// <summary>
		/// The item is looked up when the returned function runs, not when it is created, so the
		/// thumbnail reflects the list contents at that moment; a missing item makes the function
		/// return null.
		/// </summary>
		System.Func<byte[]> GetThumbnailStream( int Index )
		{
			return () =>
			{
				T TheItem = GetSafeItem( Index );
				if( TheItem == null ) return null;
				return TheItem.GetThumbnailDataCache();
			};
		}
		bool GetHasImage( int Index )
		{
			CGalleryItemBase Item = GetSafeItem( Index );
			// A column counts as having an image only if an item exists and its m_Name is neither
			// null nor empty.
			return (Item == null) ? false : !string.IsNullOrEmpty( Item.m_Name );
		}


		/*
		 * Implementationen zu "CShowGallerieLineItem"...
		 */
		protected override FontAttributes GetFontAttribute_TextLine_Left()
		{
			return GetFontAttribute_TextLine( 0 );
		}
		protected override FontAttributes GetFontAttribute_TextLine_Center()
		{
			return GetFontAttribute_TextLine( 1 );
		}
		protected override FontAttributes GetFontAttribute_TextLine_Right()
		{
			return GetFontAttribute_TextLine( 2 );
		}


		protected override String GetImageTextLine_Left()
		{
			return GetImageTextLine( 0 );
		}
		protected override String GetImageTextLine_Center()
		{
			return GetImageTextLine( 1 );
		}
		protected override String GetImageTextLine_Right()
		{
			return GetImageTextLine( 2 );
		}

		protected override System.Func<byte[]> GetThumbnailData_Left()
		{
			return GetThumbnailStream( 0 );
		}
		protected override System.Func<byte[]> GetThumbnailData_Center()
		{
			return GetThumbnailStream( 1 );
		}
		protected override System.Func<byte[]> GetThumbnailData_Right()
		{
			return GetThumbnailStream( 2 );
		}

		protected override bool GetHasImage_Left()
		{
			return GetHasImage( 0 );
		}
		protected override bool GetHasImage_Center()
		{
			return GetHasImage( 1 );
		}
		protected override bool GetHasImage_Right()
		{
			return GetHasImage( 2 );
		}




	}

	public class CShowGallerieLineItem_Pictures : CShowGallerieLineItemPictSubDirBase<CGalleryPictureItemBase>
	{
		public CShowGallerieLineItem_Pictures( System.DateTime _ZeitStempel )
		{
			m_ZeitStempel = _ZeitStempel;
		}

		private bool GetIsSelectable( int Index )
		{
			// Any existing item in the column can be selected; an empty column shows no checkbox.
			return GetSafeItem( Index ) != null;
		}
		private bool GetIsSelected( int Index )
		{
			CGalleryPictureItemBase Item = GetSafeItem( Index );
			// Reads the item's m_bSelected flag, which OnTapItem in the gallery tab toggles.
			return (Item == null)  ? false : Item.m_bSelected;
		}

		protected override bool GetIsSelectable_Left()
		{
			return GetIsSelectable( 0 );// Bilderzeilen - anwählbar
		}
		protected override bool GetIsSelectable_Center()
		{
			return GetIsSelectable( 1 ); // Bilderzeilen -  anwählbar
		}
		protected override bool GetIsSelectable_Right()
		{
			return GetIsSelectable( 2 );
		}

		protected override bool GetIsSelected_Left()
		{
			return GetIsSelected( 0 );// Bilderzeilen - ausgewählt
		}
		protected override bool GetIsSelected_Center()
		{
			return GetIsSelected( 1 ); // Bilderzeilen -  aus
		}
		protected override bool GetIsSelected_Right()
		{
			return GetIsSelected( 2 );// Bilderzeilen - - aus
		}
	}



	public class CShowGallerieLineItem_SubDir : CShowGallerieLineItemPictSubDirBase<CGalleryDirectoryItemBase>
	{
		protected override int GetWidthHeightRequest()
		{
			// Directory entries request 64 as their width and height instead of the base value.
			return 64;
		}
	}
}
