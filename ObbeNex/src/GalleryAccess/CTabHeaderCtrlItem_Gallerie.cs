/*
 * Drives the gallery tab. A list view shows the rows of the current folder content. Tapping a
 * directory column descends into that folder and pushes the previous content onto m_CallStack, and
 * tapping a picture column toggles its selection. The back button works in reverse by popping the
 * stack; when pictures are selected, it instead copies them into the app data folder on a
 * background task with a progress display, hands their relative paths to the parent page and
 * closes it. ColorFromSelectedProperty maps a selection flag to one of two colors for bindings.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Xamarin.Forms;

using PlattformSpecific.GalleryAccess;
using PlattformSpecific.NotificationImpl;

using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;


namespace ObbeNex.GalleryAccess
{
	public class CTabHeaderCtrlItem_Gallerie : CTabHeaderCtrlItem_ListView<CShowGallerieLineItem>, IGalleryView
	{
		PageSelectFromFotoGalleryBase m_Parent = null;

		CShowGallerieContent m_CurItem = null;

		/// <summary>
		/// Folders entered so far, oldest first; the last entry is where back returns to, and all
		/// entries plus m_CurItem form the subtitle path.
		/// </summary>
		List<CShowGallerieContent> m_CallStack = new List<CShowGallerieContent>();


		public CTabHeaderCtrlItem_Gallerie( PageSelectFromFotoGalleryBase _Parent )
			: base( "Foto-Gallerie" )
		{
			m_Parent = _Parent;
			// Starts at the parent page's main content, which is the root of the navigation.
			m_CurItem = m_Parent.m_MainContentItem;
		}


		protected override DataTemplate CreateDataTemplate()
		{
			return DataTemplate_GalleryAccess.Create( this );
		}


		protected override void SetItemSource()
		{
			m_ListView.ItemsSource = m_CurItem.m_ShowItemArray;
		}

		void UpdateView()
		{
			// Remembers the selected row so it can be restored if the same row object is part of
			// the new content.
			CShowGallerieLineItem LastItem = m_ListView.SelectedItem as CShowGallerieLineItem;

			CActiveImageWithZoomTasks.CancelImageLoading();

			// Clearing the source first makes the list rebuild even when the same collection is
			// assigned again.
			m_ListView.ItemsSource = null;
			m_ListView.SelectedItem = null;

			m_ListView.ItemsSource = m_CurItem.m_ShowItemArray;
			if( m_CurItem.m_ShowItemArray.IndexOf( LastItem ) >= 0 ) m_ListView.SelectedItem = LastItem;

			m_Parent.UpdateTitle();
		}
		public void OnTapItem( object _LineItem, int SubIndex )
		{
			//==========================================
			// Geklicker im "Verzeichnisbereich"...
			//==========================================
			if( _LineItem is CShowGallerieLineItem_SubDir )
			{
				CShowGallerieLineItem_SubDir LineItem = _LineItem as CShowGallerieLineItem_SubDir;
				CGalleryDirectoryItemBase SubItem = LineItem.GetSafeItem( SubIndex );
				// The view only switches when the current content yields a match for the tapped
				// directory; a tap that finds nothing leaves everything unchanged.
				CShowGallerieContent NextItem = m_CurItem.Find( SubItem );
				if( NextItem != null )
				{
					m_CallStack.Add( m_CurItem );
					// The content being left has its cache reset before the view switches away
					// from it.
					m_CurItem.ResetCache();
					m_CurItem = NextItem;
					UpdateView();
				}
			}

			//==========================================
			// Geklicker im "Bilderbereich"...
			//==========================================
			if( _LineItem is CShowGallerieLineItem_Pictures )
			{
				CShowGallerieLineItem_Pictures item = _LineItem as CShowGallerieLineItem_Pictures;
				CGalleryPictureItemBase SubItem = item.GetSafeItem( SubIndex );
				if( SubItem != null )
				{
					SubItem.m_bSelected = !SubItem.m_bSelected;
					// Only the tapped column's IsSelected_ property is raised, so just that
					// checkbox and text color refresh.
					item.DoNotifyPropertyChangedNow( "IsSelected_" + CShowGallerieLineItem.GetLCR( SubIndex ) );

					// In single-select mode, the first picture that becomes selected ends the page
					// right away; deselecting never closes it.
					if( (!m_Parent.m_bMultiSelect) && SubItem.m_bSelected )
					{
						m_Parent.OnPageSchliessen();
					}

				}

			}
		}

		Acr.IO.IFile CreateDestFile( Acr.IO.IDirectory DestFolder, string Filename )
		{
		int cnt = 0;
			string Prefix = "";
			DateTime Start = DateTime.Now;

			// Tries the plain name first and then prefixed names until a free one is found. For
			// "a.jpg" with start time 101500, the tries are "a.jpg", "101500_a.jpg",
			// "101500_1_a.jpg", "101500_2_a.jpg" and so on. The start time is read once, so the
			// prefix stays stable over all tries.
			while( true )
			{
				// A cancel request during the search stops it and returns null.
				if( m_bDoCancelBilderuebernahme ) break;

				string DestPath = string.Format( "{0}{1}", Prefix, Filename );
				if( !DestFolder.FileExists( DestPath ) )
					return DestFolder.CreateFile( DestPath );
				Prefix = string.Format( "{0:HHmmss}{1}_", Start, cnt > 0 ? string.Format( "_{0}", cnt ) : "" );
				cnt++;
			}
			return null;
		}

		/// <summary>
		/// Set while the copy task runs; from then on the back button only requests cancellation.
		/// </summary>
		bool m_bModusBilderuebernahme = false;
		bool m_bDoCancelBilderuebernahme = false;

		public bool HandleBackButtonPressed()
		{

			// While copying, back is consumed and only sets the cancel flag, which the copy loop
			// checks once per picture.
			if( m_bModusBilderuebernahme )
			{
				m_bDoCancelBilderuebernahme = true;
				return true;
			}

			List<CGalleryPictureItemBase> TheItemArray = new List<CGalleryPictureItemBase>();
			List<CGalleryDirectoryItemBase> SubDirectoryArray = new List<CGalleryDirectoryItemBase>();

			var SelPictArray = new List<CGalleryPictureItemBase>();

			// Selected pictures are collected from the whole parent item of the current content,
			// not just from the rows on screen.
			m_CurItem.m_ParentItem.Append( TheItemArray, SubDirectoryArray );
			foreach( var item in TheItemArray )
			{
				if( item.m_bSelected )
				{
					SelPictArray.Add( item );
				}
			}

			if( SelPictArray.Count > 0 )
			{
				CObject.ASSERT( m_Content is StackLayout );

				var UebernommeneBilder = new List<CRelPath>();

				// The copy display replaces the tab content, so the copy only starts when the
				// content is a StackLayout; otherwise back falls through to normal navigation.
				if( m_Content as StackLayout != null )
				{
					m_bModusBilderuebernahme = true;

					var stack = m_Content as StackLayout;
					stack.Children.Clear();

					var progress = new ProgressBar();
					progress.ProgressColor = MFColors.m_MFBlau;
					progress.HeightRequest = 8;

					stack.Children.Add( CCommon.CreateLabel( "Übernehme Bilder" ) );
					stack.Children.Add( progress );

					var lblInfo = CCommon.CreateTextLabel( "" );
					stack.Children.Add( lblInfo );

					// The copy runs off the UI thread, and label and progress updates are posted
					// to the main thread; with 4 pictures, for example, the bar steps through
					// 0.25, 0.5, 0.75 and 1.0.
					System.Threading.Tasks.Task.Run( () =>
                    {
                        for(int i=0; i<SelPictArray.Count; i++)
                        {
							var Pict = SelPictArray[i];
							int Index = i;
							Device.BeginInvokeOnMainThread( () =>
							{
								lblInfo.Text = string.Format( "{0}/{1} {2}", Index+1, SelPictArray.Count, Pict.GetNameShort() );
								progress.Progress = (Index+1.0) / SelPictArray.Count;
							});

							if( m_bDoCancelBilderuebernahme ) break;

							// Any exception while handling one picture is caught and ignored, so
							// that picture is left out of the result and the loop goes on with the
							// next one.
							try
							{
								{
									string FullPath;
									// A picture that is already a local file is referenced in
									// place instead of being copied.
									if( Pict.IsAlreadyLokalFile( out FullPath ) )
									{
										var Rel = new CRelPath( "", "" );
										Rel.InitFromFullPath( FullPath );
										UebernommeneBilder.Add( Rel );
										continue;
									}
								}


								var Now = new T_Datum();
								Now.SetCurrent();

								// Copies go to a VonGallerie subfolder named after the current
								// T_Datum value.
								Acr.IO.IDirectory DestFolder = Acr.IO.FileSystem.Current.AppData.CreateSubdirectory( "VonGallerie" ).CreateSubdirectory( Now.ToString() );
								var DestFile = CreateDestFile( DestFolder, Pict.GetNameShort() );
								using( System.IO.Stream s_out = DestFile.Create() )
								{
									if( Pict.WriteTo( s_out ) )
									{
										s_out.Flush();
										s_out.Dispose();
										var Rel = new CRelPath( "", "" );
										Rel.InitFromFullPath( DestFile.FullName );
										UebernommeneBilder.Add( Rel );
									}
								}
							}
							catch( Exception )
							{
							}
                        }

						// Back on the main thread, a toast reports a partial result, for example
						// "nur 2/3 übernommen"; then every copied picture is handed to the parent
						// page and the page closes.
						Device.BeginInvokeOnMainThread( () => 
						{
                            if( UebernommeneBilder.Count != SelPictArray.Count)
                            {
								CNotificator.DoShowToast(string.Format( "nur {0}/{1} übernommen", UebernommeneBilder.Count, SelPictArray.Count ), ToastNotificatorDuration.Short );
                            }

							foreach(var Bild in UebernommeneBilder)
                            {
								m_Parent.m_SelectFromFotoGallery.AddFromFotoGallery( Bild );
                            }
							m_Parent.DoCloseNow();

						});
					});
					return true;
				}
			}


			CActiveImageWithZoomTasks.CancelImageLoading();

			m_CurItem.ResetCache();
			// Outside of a copy, back returns to the previous folder; at the root it returns
			// false, so the caller handles back itself.
			if( m_CallStack.Count > 0 )
			{
				m_CurItem = m_CallStack[m_CallStack.Count - 1];
				m_CallStack.RemoveAt( m_CallStack.Count - 1 );
				UpdateView();
				return true;
			}

			return false;
		}


		public string GetPageSubTitle()
		{
			// Builds a path of short names joined by backslashes; a stack of A and B with current
			// C gives "A\B\C".
			StringBuilder Title = new StringBuilder();
			var Items = new List<CShowGallerieContent>();
			Items.AddRange( m_CallStack );
			Items.Add( m_CurItem );
			foreach( var item in Items )
			{
				if( Title.Length > 0 ) Title.Append( @"\" );
				Title.Append( item.m_ParentItem.GetNameShort() );
			}
			return Title.ToString();
		}

		//------------------------------------------------------------------------------
		protected override void OnItemSelected(CShowGallerieLineItem Item)
		{
			// A one-shot timer clears the selection 100 ms later, so rows never stay highlighted;
			// taps reach OnTapItem through the column gesture recognizers instead.
			Device.StartTimer( TimeSpan.FromMilliseconds( 100 ), () =>
			{
				m_ListView.SelectedItem = null;
				return false; // true = Repeat again, false = Stop the timer
			});
		}
	}

	#region Hilfsklassen

	//================================================================================
	public class ColorFromSelectedProperty : IValueConverter
	{
		Color m_clrSel;
		Color m_clrNoSel;
		public ColorFromSelectedProperty( Color clrSel, Color clrNoSel )
		{
			m_clrSel = clrSel;
			m_clrNoSel = clrNoSel;
		}

		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// Expects a boolean value; true gives the selected color and false the other one.
			return ( bool )value ? m_clrSel : m_clrNoSel;
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// Hands the value back unchanged.
			return value;
		}
	}

	#endregion
}
