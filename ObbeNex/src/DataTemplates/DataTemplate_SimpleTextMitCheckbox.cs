/*
 * Builds a list row whose check mark and text are bound by name to the IItemMitCheckbox members,
 * so any item type that implements them can be shown.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.DataTemplates
{
    /// <summary>
    /// Listenzeile aus Häkchen und Text für Einträge mit IItemMitCheckbox. Das Häkchen zeigt nur
    /// an; umgeschaltet wird über die Auswahl der Zeile.
    /// </summary>
    public static class DataTemplate_SimpleTextMitCheckbox
    {
        public static DataTemplate Create()
        {
            return new DataTemplate(() =>
            {
                // InputTransparent passes taps through to the row, so toggling goes through the
                // list selection and not through the drawing.
                CheckButtonDrawing Check = new CheckButtonDrawing()
                {
                    InputTransparent = true,
                    VerticalOptions = LayoutOptions.Center,
                };
                // nameof keeps the binding path in step with the interface member if that member
                // is renamed.
                Check.SetBinding(CheckButtonDrawing.CheckedProperty, nameof(IItemMitCheckbox.m_ListItemChecked));

                Label Text = ValteVioCell.CreateTransparentLabel();
                Text.SetBinding(Label.TextProperty, nameof(IItemMitCheckbox.m_ListItemText));

                StackLayout Main = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 0, 0),
                    Children = { Check, Text },
                };
                return new ValteVioCell(Main);
            });
        }
    }
}
