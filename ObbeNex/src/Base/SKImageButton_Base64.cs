using System;
using System.Windows.Input;
using ObbeNex.Controls;
using ObbeNex.GalleryAccess;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    /// <summary>
    /// Image from a bindable Base64 text (JPEG) as a button: a tap runs Command with
    /// CommandParameter. Zoom and drawing are off; the text size follows the page heading.
    /// </summary>
    public class SKImageButton_Base64 : ImagePreview, IPageShowImages
    {
        public static readonly BindableProperty ImageAsBase64Property = BindableProperty.Create(nameof(ImageAsBase64), typeof(string),
            typeof(SKImageButton_Base64), null, BindingMode.OneWay, propertyChanged: OnImageAsBase64Changed);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object),
            typeof(SKImageButton_Base64), null);

        public ICommand Command { get; set; }

        PageBaseWithProgress m_ParentPage;

        public string ImageAsBase64
        {
            get { return (string)GetValue(ImageAsBase64Property); }
            set { SetValue(ImageAsBase64Property, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public SKImageButton_Base64(PageBaseWithProgress _ParentPage)
        {
            m_ParentPage = _ParentPage;
            // Again, so the heading of the page is taken for the text size.
            SetParent(this);
            m_bSupportMove = false;
            m_SourceDataProperty = GetImageData;
            CCommon.AddTapGesture(this, OnTapped);
        }

        public new Label GetUeberschriftLabel()
        {
            return m_ParentPage?.GetUeberschriftLabel();
        }

        /// <summary>
        /// Read on the loading thread; an empty text gives no image, a malformed one an error text.
        /// </summary>
        byte[] GetImageData()
        {
            string Base64 = m_Base64;
            return string.IsNullOrEmpty(Base64) ? null : Convert.FromBase64String(Base64);
        }

        /// <summary>
        /// Copy of ImageAsBase64 for the loading thread.
        /// </summary>
        volatile string m_Base64;

        /// <summary>
        /// A new text (e.g. a recycled list row) drops the shown image and loads the new one.
        /// </summary>
        static void OnImageAsBase64Changed(BindableObject bindable, object oldValue, object newValue)
        {
            SKImageButton_Base64 Btn = (SKImageButton_Base64)bindable;
            Btn.m_Base64 = (string)newValue;
            Btn.Reload(true);
        }

        void OnTapped()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
