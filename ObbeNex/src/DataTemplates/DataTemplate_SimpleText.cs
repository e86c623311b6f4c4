using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.DataTemplates
{
    /// <summary>
    /// Listenzeile mit einem einzigen Text.
    /// </summary>
    public static class DataTemplate_SimpleText
    {
        public static DataTemplate Create(string NameBinding)
        {
            return Create(new Binding(NameBinding));
        }

        /// <summary>
        /// Every cell gets its own copy of the binding, because one binding instance can only be
        /// applied to one target.
        /// </summary>
        public static DataTemplate Create(Binding NameBinding)
        {
            return new DataTemplate(() =>
            {
                Label Text = ValteVioCell.CreateTransparentLabel();
                Text.SetBinding(Label.TextProperty, new Binding(NameBinding.Path, NameBinding.Mode, NameBinding.Converter,
                    NameBinding.ConverterParameter, NameBinding.StringFormat, NameBinding.Source));
                return new ValteVioCell(Text);
            });
        }
    }
}
