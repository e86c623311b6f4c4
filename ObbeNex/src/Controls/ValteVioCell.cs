/*
 * A list cell that hosts a given view and binds its background to the item's BkColor, the property
 * MFListView sets to color rows. Static helpers create transparent labels for such cells.
 */
using Xamarin.Forms;
using ObbeNex.Base;



namespace ObbeNex.Controls
{
    public class ValteVioCell:ViewCell
    {
        public ValteVioCell(View MainView)
        {
            View = MainView;
            MainView.SetBinding(View.BackgroundColorProperty, "BkColor", BindingMode.Default, null, null);
        }

        static public Label CreateTransparentLabel(string Text="")
        {
            // Fills the cell, centers the text vertically with left alignment, and has no
            // background of its own so that the row color shows through.
            Label Label = CCommon.CreateTextLabel(Text);
            Label.VerticalOptions = LayoutOptions.FillAndExpand;
            Label.HorizontalOptions = LayoutOptions.FillAndExpand;
            Label.VerticalTextAlignment = TextAlignment.Center;
            Label.BackgroundColor = Color.Transparent;
            Label.HorizontalTextAlignment = TextAlignment.Start;
            return Label;
        }

        static public LabelButton CreateTransparentLabelButton()
        {
            // Centered vertically and transparent, so the row color shows behind it.
            LabelButton Label = CCommon.CreateTextLabelButton("");
            Label.VerticalOptions = LayoutOptions.Center;
            Label.BackgroundColor = Color.Transparent;
            return Label;
        }


    }
}
