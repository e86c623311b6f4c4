using System.IO;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
	/// <summary>
	/// Base page that shows one image at a time in an ImageWithZoom (pinch to zoom and pan). With
	/// more than one image, the bottom toolbar gets buttons for the previous and the next image;
	/// m_CurIndex selects the image that GetImage delivers.
	/// </summary>
	public abstract class PageShowImages : CView, IPageShowImages
	{
		protected int m_CurIndex = 0;
		protected ImageWithZoom m_Image;
		Label m_LblSeite;

		public PageShowImages( CDocument _Doc ) : base( _Doc )
		{
			m_Image = new ImageWithZoom( this );
			// Nur Zoomen und Verschieben; Freihandzeichnen schalten die Bearbeitungsseiten ein.
			m_Image.m_bSupportMove = false;

			m_LblSeite = CCommon.CreateTextLabel( "" );
			m_LblSeite.HorizontalOptions = LayoutOptions.CenterAndExpand;
		}

		/// <summary>
		/// The caller owns the returned stream; null shows "Keine Daten".
		/// </summary>
		public abstract Stream GetImage();

		public virtual int GetImageCount()
		{
			return 1;
		}

		public virtual bool NeedShowPageNumber()
		{
			return false;
		}

		public virtual string GetTextLadeBild()
		{
			return "Lade Bild";
		}

		public int GetCurIndex()
		{
			return m_CurIndex;
		}

		/// <summary>
		/// Called after a pinch; the image is kept as loaded, pages rendered to size override this.
		/// </summary>
		public virtual void OnZoomChanged()
		{
		}

		/// <summary>
		/// A pure viewer has nothing to save; editing pages override this.
		/// </summary>
		public virtual void SetModified( bool bModified = true )
		{
		}

		/// <summary>
		/// Moves one image forward or back; at either end nothing happens. The new image is loaded
		/// with zoom and pan reset.
		/// </summary>
		public virtual void OnButtonClicked( bool bIncr )
		{
			int NewIndex = m_CurIndex + ( bIncr ? 1 : -1 );
			if ( NewIndex < 0 || NewIndex >= GetImageCount() )
			{
				return;
			}
			m_CurIndex = NewIndex;
			UpdateSeitenLabel();
			m_Image.Reload( true );
		}

		public virtual bool SpecialPaintCanvas( SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage )
		{
			return false;
		}

		public virtual void PostDrawImage( SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage )
		{
		}

		public virtual void PostProcessImage( ref SKImage img )
		{
		}

		public virtual SKPaint GetSKPaintForDrawImage()
		{
			return null;
		}

		void UpdateSeitenLabel()
		{
			// Example: the second of five scans gives "Seite 2 / 5".
			m_LblSeite.IsVisible = NeedShowPageNumber();
			m_LblSeite.Text = string.Format( "Seite {0} / {1}", m_CurIndex + 1, GetImageCount() );
		}

		/// <summary>
		/// The data may have changed while loading (document opened, PDF rendered), so the index is
		/// kept inside the new count and the image is loaded again.
		/// </summary>
		protected override void AfterLoadData_UITask()
		{
			base.AfterLoadData_UITask();
			if ( m_CurIndex >= GetImageCount() )
			{
				m_CurIndex = System.Math.Max( 0, GetImageCount() - 1 );
			}
			m_Image.Reload( false );
		}

		protected override void AddContent( bool bIsHoriz, StackLayout Parent )
		{
			UpdateSeitenLabel();
			Parent.Children.Add( m_LblSeite );
			Parent.Children.Add( m_Image );
		}

		protected override void AddShortcutMenueEintraege()
		{
			base.AddShortcutMenueEintraege();
			if ( GetImageCount() > 1 )
			{
				AddShortcutImageButton( CCommon.m_strLastIcon, () => OnButtonClicked( false ) );
				AddShortcutImageButton( CCommon.m_strNextIcon, () => OnButtonClicked( true ) );
			}
			AddShortcutImageButton( CCommon.m_strZoomInIcon, () => OnZoom( 2 ) );
			AddShortcutImageButton( CCommon.m_strZoomOutIcon, () => OnZoom( 0.5 ) );
		}

		void OnZoom( double Faktor )
		{
			m_Image.SetScaleFaktor( Faktor );
			OnZoomChanged();
		}

		protected override void OnAppearing()
		{
			m_Image.AddTouchEffekt();
			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			m_Image.RemoveTouchEffekt();
			base.OnDisappearing();
		}
	}
}
