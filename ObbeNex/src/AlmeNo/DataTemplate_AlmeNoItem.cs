/*
 * Builds the list-view cell for one photo-documentation item. The cell is a vertical stack of a
 * preview image, a wrapping text button and a sound icon. Each element binds its content and
 * visibility to properties of the item, and binds its command parameter to the item itself through
 * the "." path. Each command forwards a click to the IFotoDokuClicked handler, ignoring parameters
 * of any other type or null. When the handler reports options, the stack is placed in a horizontal
 * stack with an option button on its right.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.ValueConverter;
using Xamarin.Forms;

namespace ObbeNex.AlmeNo
{
    public class DataTemplate_AlmeNoItem
    {
        /// <summary>
        /// Width and height of the square preview image in each cell.
        /// </summary>
        private static int ImageSize = 128;
        /// <summary>
        /// One converter instance is shared by all cells for loading the sound icon image.
        /// </summary>
        private static GetImageSourceFromName Converter = new GetImageSourceFromName();
        public static StackLayout CreateMainCell(IFotoDokuClicked ParentView)
        {

            LabelButton textButton = ValteVioCell.CreateTransparentLabelButton();
            textButton.LineBreakMode = LineBreakMode.WordWrap;
            textButton.SetBinding(Label.TextProperty, "m_TextZeile");
            textButton.SetBinding(Label.IsVisibleProperty, "m_TextZeileIsVisible");
            textButton.SetBinding(LabelButton.CommandParameterProperty, ".");
            textButton.Command = new Command((Item) =>
            {
                if (Item is XmlElement_ReSyncVonPC_FotoDoku_SingleItem)
                    ParentView.OnTextClicked(Item as XmlElement_ReSyncVonPC_FotoDoku_SingleItem);
            });

            StackLayout TopStackLayout = new StackLayout() { Orientation = StackOrientation.Vertical };
            TopStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            TopStackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

            TopStackLayout.Children.Add(CreateImage(ParentView));
            TopStackLayout.Children.Add(textButton);
            TopStackLayout.Children.Add(CreateSoundIcon(ParentView));
            StackLayout TmpHStackLayout = TopStackLayout;

            // HasOptions is asked once per created cell, so changing its answer affects only cells
            // built afterwards.
            if (ParentView.HasOptions())
            {
                CShortcutImage shortcutImage = CCommon.CreateOptionButton();
                shortcutImage.VerticalOptions = LayoutOptions.Center;
                shortcutImage.SetBinding(MFImageButton.CommandParameterProperty, ".");
                shortcutImage.Command = new Command((Item) =>
                {
                    if (Item is XmlElement_ReSyncVonPC_FotoDoku_SingleItem)
                        ParentView.OnItemOption(Item as XmlElement_ReSyncVonPC_FotoDoku_SingleItem);
                });
                StackLayout MainStackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };
                MainStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                MainStackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                MainStackLayout.Padding = 0;
                MainStackLayout.Children.Add(TmpHStackLayout);
                MainStackLayout.Children.Add(shortcutImage);
                return MainStackLayout;
            }

            return TmpHStackLayout;
        }

        /// <summary>
        /// The factory lambda builds a fresh cell with its own controls each time the list needs
        /// one. All cells share the same handler.
        /// </summary>
        public static DataTemplate Create(IFotoDokuClicked ParentView)
        {
            return new DataTemplate(() =>
            {
                return new ValteVioCell(CreateMainCell(ParentView));
            });

        }

        /// <summary>
        /// Preview-mode image button bound to the item's Base64 image; a click passes the item to
        /// OnImageClicked.
        /// </summary>
        protected static SKImageButton_Base64 CreateImage(IFotoDokuClicked ParentView)
        {
            var m_ImageView = new SKImageButton_Base64(ParentView.GetMainParent())
            {
                HeightRequest = ImageSize,
                WidthRequest = ImageSize,
                Margin = 5,
            };
            m_ImageView.ActivatePreviewMode();
            m_ImageView.SetBinding(SKImageButton_Base64.ImageAsBase64Property, "m_ImageBase64");
            m_ImageView.SetBinding(VisualElement.IsVisibleProperty, "m_ImageCtrlVisible");
            m_ImageView.SetBinding(SKImageButton_Base64.CommandParameterProperty, ".");
            m_ImageView.Command = new Command((Item) =>
            {
                if (Item is XmlElement_ReSyncVonPC_FotoDoku_SingleItem)
                    ParentView.OnImageClicked(Item as XmlElement_ReSyncVonPC_FotoDoku_SingleItem);
            });
            return m_ImageView;
        }
        /// <summary>
        /// Sound icon sized at four times the default list icon size and shown only when the item's
        /// sound flag is set.
        /// </summary>
        protected static MFImageButton CreateSoundIcon(IFotoDokuClicked ParentView)
        {
            MFImageButton soundIcon = new MFImageButton()
            {
                HeightRequest = CCommon.DefaultListViewIconSize * 4,
                WidthRequest = CCommon.DefaultListViewIconSize * 4,
                Source = Converter.GetImageSource("ic_music.png"),
                Aspect = Aspect.AspectFit,
            };
            soundIcon.SetBinding(Label.IsVisibleProperty, "m_SoundCtrlVisible");
            soundIcon.SetBinding(MFImageButton.CommandParameterProperty, ".");
            soundIcon.Command = new Command((Item) =>
            {
                if (Item is XmlElement_ReSyncVonPC_FotoDoku_SingleItem)
                    ParentView.OnSoundClicked(Item as XmlElement_ReSyncVonPC_FotoDoku_SingleItem);
            });
            return soundIcon;
        }

    }
}
