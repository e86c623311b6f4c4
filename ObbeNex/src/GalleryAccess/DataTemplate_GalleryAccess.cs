/*
 * Builds the list row template for the gallery. Each row has a heading label, an error line and a
 * three-column grid whose cells bind to the Left, Center and Right properties of the row item.
 * Each cell stacks a checkbox and a text line above a thumbnail preview. Taps are forwarded to the
 * gallery view together with the cell's fixed column index, so OnTapItem learns both the row item
 * and the column.
 */
using System;

using PlattformSpecific.GalleryAccess;

using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;


namespace ObbeNex.GalleryAccess
{


	class DataTemplate_GalleryAccess : DataTemplate_UeberschriftZeitKlassifizierung
	{
		public const int ImageSize = 128;

		/// <summary>
		/// Hides the base class Create, so the gallery template gets the IGalleryView that receives
		/// taps.
		/// </summary>
		public static new DataTemplate Create( IGalleryView GalleryView )
		{
			return new DataTemplate( () =>
			{
				// zeile, in der die Fehlermeldungen angezeigt werden:
				var errLbl = ValteVioCell.CreateTransparentLabel( "" );
				errLbl.LineBreakMode = LineBreakMode.TailTruncation;
				errLbl.SetBinding( Label.TextProperty, "ErrorTextLine" );
				// The error line is shown only when the row reports HasErrorTextLine.
				errLbl.SetBinding( VisualElement.IsVisibleProperty, "HasErrorTextLine" );

				var Line = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
				Line.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
				Line.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Star } );
				Line.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Star } );
				Line.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Star } );

				Line.Children.Add( CreateSubCell( "Left", 0, GalleryView ), 0, 0 );
				Line.Children.Add( CreateSubCell( "Center", 1, GalleryView ), 1, 0 );
				Line.Children.Add( CreateSubCell( "Right", 2, GalleryView ), 2, 0 );

				// The whole three-column grid is hidden for rows whose HasImageLine is false.
				Line.SetBinding( VisualElement.IsVisibleProperty, "HasImageLine" );

				var StackMain = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					BackgroundColor = MFColors.m_ColorWindowBackground,
					Spacing = 0
				};

				StackMain.Children.Add( CreateLabelUeberschrift() ); 
				StackMain.Children.Add( errLbl ); 
				StackMain.Children.Add( Line );

				return new ViewCell { View = StackMain };
			} );
		}

		private static View CreateImage( string ZusatzBindingName )
		{
			var TheImage = new ImagePreview { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
			TheImage.ActivatePreviewMode();
			TheImage.SetBinding( VisualElement.WidthRequestProperty, "m_WidthHeightRequest" );
			TheImage.SetBinding( VisualElement.HeightRequestProperty, "m_WidthHeightRequest" );
			// The bound value is a function that yields the thumbnail bytes, and ImagePreview
			// calls it when it loads the image.
			TheImage.SetBinding( ImagePreview.SourceDataProperty, "m_ThumbnailData_" + ZusatzBindingName );

			return TheImage;
		}

		private static StackLayout CreateSubCell( string ZusatzBindingName, int SubIndex, IGalleryView GalleryView )
		{
			var m_ImageText = ValteVioCell.CreateTransparentLabel( "" );
			m_ImageText.LineBreakMode = LineBreakMode.TailTruncation;
			m_ImageText.SetBinding( Label.TextProperty, "ImageTextLine_" + ZusatzBindingName );
			// The text takes the selected color through the shared converter when the column's
			// IsSelected_ flag is true.
			m_ImageText.SetBinding( Label.TextColorProperty, "IsSelected_" + ZusatzBindingName, converter: SelectedTextColorProperty.m_Current );
			m_ImageText.SetBinding( Label.FontAttributesProperty, "FontAttribute_TextLine_" + ZusatzBindingName );

			var m_Checkbox = new CheckButtonDrawing();
			m_Checkbox.WidthRequest = 1.5 * CCommon.DefaultCtrlFontSize;
			m_Checkbox.HeightRequest = 1.5 * CCommon.DefaultCtrlFontSize;
			// The checkbox only appears for columns that allow selection, which the picture row
			// decides per item.
			m_Checkbox.SetBinding( VisualElement.IsVisibleProperty, "IsSelectable_" + ZusatzBindingName );
			m_Checkbox.SetBinding( CheckButtonDrawing.CheckedProperty, "IsSelected_" + ZusatzBindingName );

			var Line2 = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0
			};
			Line2.Children.Add( m_Checkbox );
			Line2.Children.Add( m_ImageText );


			var MainCell = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0
			};
			// A column without an image is hidden entirely, which leaves empty slots in rows with
			// fewer than three items.
			MainCell.SetBinding( VisualElement.IsVisibleProperty, "HasImage_" + ZusatzBindingName );
			MainCell.Children.Add( Line2 );
			MainCell.Children.Add( CreateImage( ZusatzBindingName ) );

			var tap = new Xamarin.Forms.TapGestureRecognizer();
			// The command parameter is bound to the row's binding context, so the tap hands over
			// the line item itself.
			tap.SetBinding( TapGestureRecognizer.CommandParameterProperty, "." );

			tap.Command = new Xamarin.Forms.Command( async (item) =>
			{
				// The press effect is awaited before the tap is handled.
				await CCommon.ShowPress( MainCell );
				GalleryView.OnTapItem( item, SubIndex );
			} );

			MainCell.GestureRecognizers.Add( tap );

			// The same recognizer is also attached to every child, so a tap on the checkbox, the
			// text or the image reaches the handler too.
			foreach( var v in MainCell.Children )
				v.GestureRecognizers.Add( tap );

			return MainCell;
		}
	}
}
