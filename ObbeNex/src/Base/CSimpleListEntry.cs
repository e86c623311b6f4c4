/*
 * Builds ListView data templates in which each cell holds a padded label that binds its text,
 * colour, alignment and font attributes to properties of the item. Subclasses provide the text,
 * either as a plain string via m_Text or as a single-span FormattedString via m_FormattedText. The
 * T_TextSrcMode value picks which of the two properties the label binds to.
 */
using System;
using Xamarin.Forms;

namespace ObbeNex.Base
{
public abstract class CSimpleListBaseEntry : CListViewItem
    {
    public delegate void T_InitTemplateLabel(Label lbl);

    /// <summary>
    /// The binding path for the label colour is read from this public static field at label
    /// creation, so changing it affects only labels created afterwards.
    /// </summary>
    public static string PropertyName_ListViewItemTextColor = nameof(TxtColor);

    /// <summary>
    /// GetTextColor is not declared in this class and comes from CListViewItem.
    /// </summary>
    public Color TxtColor { get { return GetTextColor(); } }

    public TextAlignment HorizontalTextAlignment { get { return GetHorizontalTextAlignment(); } }

    public FontAttributes FontAttr { get { return GetFontAttributes(); } }

    protected virtual TextAlignment GetHorizontalTextAlignment()
        {
        return TextAlignment.Start;
        }

    protected virtual FontAttributes GetFontAttributes()
        {
        return FontAttributes.None;
        }

    /// <summary>
    /// The DataTemplate calls the lambda for every cell it creates. Context actions are attached
    /// only when ExecuteOptions is not null.
    /// </summary>
    protected static DataTemplate CreateDataTemplate_H(LineBreakMode lbMode, T_InitTemplateLabel InitTemplateLabel, 
        ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode TextSrcMode, Action<Object> ExecuteOptions = null)
        {
        return new DataTemplate(
            () => 
            {
            ViewCell SingleAddressCell = CreateCell(lbMode, InitTemplateLabel, TextSrcMode);
            if(ExecuteOptions != null)
                {
                ObbeNex.Pages.PageBaseWithProgress.InitContextActions(SingleAddressCell, ExecuteOptions);
                }

            return SingleAddressCell;
            });
        }

    private static Label CreateLabel(LineBreakMode lbMode)
        {
        var lbl = ObbeNex.Controls.ValteVioCell.CreateTransparentLabel("");
        lbl.LineBreakMode = lbMode;

        return lbl;
        }

    public static Label CreateLabelMitBindings(LineBreakMode lbMode, ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode TextSrcMode = ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode.NormalString)
        {
        var lbl = CreateLabel(lbMode);

        // These binding paths must match the property names m_FormattedText and m_Text declared in
        // the derived classes below.
        if (TextSrcMode == ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode.FormattedText)
            lbl.SetBinding(Label.FormattedTextProperty, "m_FormattedText");
        else
            lbl.SetBinding(Label.TextProperty, "m_Text");

        lbl.SetBinding(Label.TextColorProperty, PropertyName_ListViewItemTextColor);        
        lbl.SetBinding(Label.HorizontalTextAlignmentProperty, "HorizontalTextAlignment");
        lbl.SetBinding(Label.FontAttributesProperty, "FontAttr");

        return lbl;
        }

    private static ViewCell CreateCell(LineBreakMode lbMode, T_InitTemplateLabel InitTemplateLabel,
        ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode TextSrcMode)
        {
        var lbl = CreateLabelMitBindings(lbMode, TextSrcMode);

        // The callback runs after the bindings are set, so it can adjust or replace any of them.
        InitTemplateLabel?.Invoke(lbl);

        var InnerCell = new ContentView()
            {
            Content = lbl,
            Padding = new Thickness(10, 0, 10, 0)
            };

        return new ObbeNex.Controls.ValteVioCell
            (InnerCell);
        }

    public enum T_TextSrcMode
        {
        NormalString,
        FormattedText,
        /// <summary>
        /// Text is an alias with the same value as NormalString.
        /// </summary>
        Text = NormalString
        }
    }

public abstract class CSimpleListEntry : CSimpleListBaseEntry
    {
    public string m_Text { get { return GetText(); } }

    protected abstract string GetText();

    public static DataTemplate CreateDataTemplate(LineBreakMode lbMode = LineBreakMode.NoWrap, T_InitTemplateLabel InitTemplateLabel = null, Action<Object> ExecuteOptions = null)
        {
        return CreateDataTemplate_H(lbMode, InitTemplateLabel, ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode.NormalString, ExecuteOptions);
        }

    }

public abstract class CSimpleListEntry_FormatedText : CSimpleListBaseEntry
    {
    public string GetSimpleText()
        {
        return GetText();
        }

    public FormattedString m_FormattedText { get { return GetFormattedText(); } }

    protected abstract string GetText();
    public TextDecorations m_TextDecoration { get { return GetTextDecorations(); } }

    protected virtual TextDecorations GetTextDecorations()
        {
        return TextDecorations.None;
        }

    /// <summary>
    /// A new FormattedString is built on every read. It holds one span with the text, the inherited
    /// m_TextColor and the decoration from GetTextDecorations.
    /// </summary>
    protected FormattedString GetFormattedText()
        {
        var Result = new FormattedString();
        AddFormattedText_H(Result, GetText(), m_TextColor, m_TextDecoration);

        return Result;
        }

    protected void AddFormattedText_H(FormattedString Result, string Text, Color Clr, TextDecorations txtDeco)
        {
        Span run = new()
            {
            Text = Text,
            TextColor = Clr,
            TextDecorations = txtDeco
            };
        Result.Spans.Add(run);
        }


    public static DataTemplate CreateDataTemplate(LineBreakMode lbMode = LineBreakMode.NoWrap, T_InitTemplateLabel InitTemplateLabel = null)
        {
        // Formatted-text templates are created without context actions.
        return CreateDataTemplate_H(lbMode, InitTemplateLabel, ObbeNex.Base.CSimpleListBaseEntry.T_TextSrcMode.FormattedText, null);
        }

    }
}
