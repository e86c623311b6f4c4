/*
 * Describes a list row that shows a check box followed by a left-aligned and a right-aligned
 * label. Each visible value is a read-only property that forwards to a virtual getter, so
 * subclasses override the getters to change text, colours, fonts and check-box state. The cell
 * binds to these properties by name, and a check-box change is passed back to the bound item
 * through OnCheckedChanged.
 */
using Xamarin.Forms;

namespace ObbeNex.Base
{
public abstract class CSimpleListEntry_OneLineLeftRight
    {
    public string m_TextLeft { get { return GetTextLeft(); } }

    public string m_TextRight { get { return GetTextRight(); } }

    public Color BkColorLeft { get { return GetBkColorLeft(); } }

    public Color BkColorRight { get { return GetBkColorRight(); } }

    public Color MainBkColor { get { return GetMainBkColor(); } }

    public Color TxtColorLeft { get { return GetTxtColorLeft(); } }

    public Color TxtColorRight { get { return GetTxtColorRight(); } }

    public FontAttributes FontAttrLeft { get { return GetFontAttributesLeft(); } }

    public FontAttributes FontAttrRight { get { return GetFontAttributesRight(); } }

    protected abstract string GetTextLeft();
    protected abstract string GetTextRight();

    protected virtual Color GetBkColorLeft()
        {
        return Color.Transparent;
        }

    protected virtual Color GetMainBkColor()
        {
        return Color.Transparent;
        }

    protected virtual Color GetBkColorRight()
        {
        return Color.Transparent;
        }

    protected virtual Color GetTxtColorLeft()
        {
        return MFColors.m_ColorForeground;
        }

    protected virtual Color GetTxtColorRight()
        {
        return MFColors.m_ColorForeground;
        }

    protected virtual FontAttributes GetFontAttributesLeft()
        {
        return FontAttributes.None;
        }

    protected virtual FontAttributes GetFontAttributesRight()
        {
        return FontAttributes.None;
        }

    public static DataTemplate CreateDataTemplate()
        {
        return new DataTemplate(
            () =>
            {
            var SingleAddressCell = CreateCell();

            return SingleAddressCell;
            });
        }

    /// <summary>
    /// Check state flows one way into the check box through the binding, and changes flow back only
    /// through OnCheckedChanged.
    /// </summary>
    public bool m_bIsChecked { get { return GetIsChecked(); } }

    public bool m_bIsCheckboxVisible { get { return GetIsCheckboxVisible(); } }

    public bool m_bIsCheckboxEnabled { get { return GetIsCheckboxEnabled(); } }

    protected virtual bool GetIsChecked()
        {
        return false;
        }

    protected virtual bool GetIsCheckboxVisible()
        {
        return false;
        }

    protected virtual bool GetIsCheckboxEnabled()
        {
        return false;
        }

    /// <summary>
    /// Does nothing by default, so a change of the check box is lost unless a subclass overrides
    /// this method.
    /// </summary>
    protected virtual void OnCheckedChanged(bool bNewValue)
        {
        }



    /// <summary>
    /// The suffix is appended to each binding path. "Left" binds to m_TextLeft, TxtColorLeft,
    /// BkColorLeft and FontAttrLeft, so the property names above must keep this pattern.
    /// </summary>
    private static Label CreateLabel(TextAlignment align, string strBindingZusatz)
        {
        var PersNrLabel = CCommon.CreateTextLabel("");

        PersNrLabel.VerticalOptions = LayoutOptions.FillAndExpand;
        PersNrLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
        PersNrLabel.VerticalTextAlignment = TextAlignment.Center;
        PersNrLabel.LineBreakMode = LineBreakMode.NoWrap;
        PersNrLabel.HorizontalTextAlignment = align;



        PersNrLabel.SetBinding(Label.TextProperty, "m_Text" + strBindingZusatz);
        PersNrLabel.SetBinding(Label.TextColorProperty, "TxtColor" + strBindingZusatz);
        PersNrLabel.SetBinding(Label.BackgroundColorProperty, "BkColor" + strBindingZusatz);
        PersNrLabel.SetBinding(Label.FontAttributesProperty, "FontAttr" + strBindingZusatz);

        return PersNrLabel;
        }

    private static ViewCell CreateCell()
        {
        var PersNrLabelLeft = CreateLabel(TextAlignment.Start, "Left");
        var PersNrLabelRight = CreateLabel(TextAlignment.End, "Right");

        // Enlarged by 1.5 on both axes to make the check box easier to tap.
        var cb = new CheckBox()
            {
            Color = MFColors.m_MFBlau,
            BackgroundColor = MFColors.m_ColorWindowBackground,
            ScaleX = 1.5,
            ScaleY = 1.5
            };
        cb.SetBinding(CheckBox.IsCheckedProperty, "m_bIsChecked");
        cb.SetBinding(CheckBox.IsVisibleProperty, "m_bIsCheckboxVisible");
        cb.SetBinding(CheckBox.IsEnabledProperty, "m_bIsCheckboxEnabled");

        // CheckedChanged also fires when the binding sets IsChecked. Handlers are skipped when the
        // context is not a row of this type.
        cb.CheckedChanged += (object sender, CheckedChangedEventArgs e) =>
        {
            if (!(sender is CheckBox chk))
                return;

            if (!(chk.BindingContext is CSimpleListEntry_OneLineLeftRight Entry))
                return;

            Entry.OnCheckedChanged(e.Value);
        };

        var MainLayout = new StackLayout()
            {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Children = { cb, PersNrLabelLeft, PersNrLabelRight }
            };
        // The row background binds to MainBkColor, while each label has its own background colour.
        MainLayout.SetBinding(StackLayout.BackgroundColorProperty, "MainBkColor");

        var SingleAddressCell = new ViewCell()
            {
            View = MainLayout
            };

        return SingleAddressCell;
        }


    }
}
