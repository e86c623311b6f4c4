/*
 * Builds list rows that stack an optional group heading above the item text. The path of the item
 * text is passed in, while the heading binds fixed property names.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.DataTemplates
{
    /// <summary>
    /// Listenzeile mit Überschrift der Zeit-Klassifizierung ("heute", "gestern", Datum). Die
    /// Einträge liefern m_UeberschriftText und m_IstUeberschriftSichtbar; die Überschrift steht nur
    /// über dem ersten Eintrag einer Gruppe.
    /// </summary>
    public class DataTemplate_UeberschriftZeitKlassifizierung
    {
        public static DataTemplate Create(string TextBinding)
        {
            return new DataTemplate(() =>
            {
                Label Text = ValteVioCell.CreateTransparentLabel();
                Text.SetBinding(Label.TextProperty, TextBinding);

                // A vertical stack with zero spacing puts the heading directly on top of the text.
                StackLayout Main = new StackLayout()
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0,
                    Children = { CreateLabelUeberschrift(), Text },
                };
                return new ValteVioCell(Main);
            });
        }

        /// <summary>
        /// Returns a new label on each call, because every cell needs its own view.
        /// </summary>
        protected static View CreateLabelUeberschrift()
        {
            Label Ueberschrift = CCommon.CreateLabel();
            Ueberschrift.TextColor = MFColors.m_MenuBtnText;
            Ueberschrift.BackgroundColor = MFColors.m_MFBlau;
            Ueberschrift.HorizontalOptions = LayoutOptions.FillAndExpand;
            Ueberschrift.Padding = new Thickness(5, 2);
            // These paths are plain strings and not checked. An item without properties of exactly
            // these names shows no heading text.
            Ueberschrift.SetBinding(Label.TextProperty, "m_UeberschriftText");
            // A hidden heading takes no space in the stack, so rows without a heading look like
            // plain text rows.
            Ueberschrift.SetBinding(VisualElement.IsVisibleProperty, "m_IstUeberschriftSichtbar");
            return Ueberschrift;
        }
    }
}
