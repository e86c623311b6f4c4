/*
 * Draws a check mark on a SkiaSharp canvas, with its checked state held in a bindable property.
 * Any change to that property invalidates the surface, and the base class's drawing reads the
 * state back through IsChecked. The control is a square as wide as the default control font size.
 */
using Xamarin.Forms;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using ObbeNex.Base;
using ObbeNex.Controls.RadioButton;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CheckButtonDrawing
	/// </summary>
	public class CheckButtonDrawing : BaseRadioCheckMarkCanvsaView
	{
		/// <summary>
		/// Bindable CheckedProperty
		/// </summary>
		public static readonly BindableProperty CheckedProperty =
			BindableProperty.Create(nameof(m_Checked), typeof(bool), typeof(CheckButtonDrawing), false, propertyChanged: OnCheckedChanged);

		/// <summary>
		/// Backed by CheckedProperty, which is registered under this property's name with default
		/// false, so bindings and direct sets both trigger a redraw.
		/// </summary>
		public bool m_Checked
		{ 
			get{ return (bool)GetValue(CheckedProperty); }
			set{ SetValue(CheckedProperty, value); }
		}

		/**
		*	CheckButtonDrawing
		*/
		public CheckButtonDrawing()
		{
			WidthRequest = CCommon.DefaultCtrlFontSize;
			HeightRequest = CCommon.DefaultCtrlFontSize;
		}


		/**
		*	OnCheckedChanged
		*/
		static void OnCheckedChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((CheckButtonDrawing)bindable).InvalidateSurface();
		}



		/**
		*	IsChecked
		*/
		protected override bool IsChecked()
        {
			return m_Checked;
        }

	}
}
