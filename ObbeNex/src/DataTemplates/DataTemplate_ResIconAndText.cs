using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.DataTemplates
{
    /// <summary>
    /// Listenzeile aus Symbol und Text. Das Symbol ist ein Bild der Kantenlänge IconSize, dessen
    /// Quelle der Converter aus der Eigenschaft IconBinding (z. B. einem Ressourcennamen) macht.
    /// </summary>
    public static class DataTemplate_ResIconAndText
    {
        public static DataTemplate Create(int IconSize, string NameBinding, string IconBinding, IValueConverter IconConverter)
        {
            return new DataTemplate(() =>
            {
                Image Icon = new Image()
                {
                    WidthRequest = IconSize,
                    HeightRequest = IconSize,
                    VerticalOptions = LayoutOptions.Center,
                };
                Icon.SetBinding(Image.SourceProperty, new Binding(IconBinding, BindingMode.OneWay, IconConverter));

                Label Text = ValteVioCell.CreateTransparentLabel();
                Text.VerticalOptions = LayoutOptions.Center;
                Text.SetBinding(Label.TextProperty, NameBinding);

                StackLayout Main = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 2, 0, 2),
                    Children = { Icon, Text },
                };
                return new ValteVioCell(Main);
            });
        }
    }
}
