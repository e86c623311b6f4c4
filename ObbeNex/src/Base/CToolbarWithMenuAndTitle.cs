/*
 * Fills the centre column of the menu toolbar with a title label and a smaller subtitle label,
 * above a small spacer. Both labels start with the text "_". UpdateTitle reads the current title
 * and subtitle from the parent page, and it must be called again whenever these change. A label
 * whose text is null or empty is hidden.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CToolbarWithMenuAndTitle : CToolbarWithMenu
    {
        public const int DefaultTitleFontSize = 20;
        protected Label m_PrgTitleCtrl;
        protected Label m_PrgSubTitleCtrl;

        public CToolbarWithMenuAndTitle(PageBaseWithProgress _Parent) : base(_Parent)
        {
            m_Parent = _Parent;
            m_PrgTitleCtrl = CreateLabel();
            m_PrgSubTitleCtrl = CreateLabel();
            // The subtitle gets half of the scaled title font size.
            m_PrgSubTitleCtrl.FontSize *= 0.5;
            m_CenterContainer.Spacing = 0;
            m_CenterContainer.Padding = 0;
            // Spacing and Padding are zero, so this transparent spacer, a quarter of the default
            // control font size tall, is the only gap above the title.
            m_CenterContainer.Children.Add(new BoxView() { Color = Color.Transparent, HeightRequest = 0.25 * CCommon.DefaultCtrlFontSize });


            m_CenterContainer.Children.Add(m_PrgTitleCtrl);
            m_CenterContainer.Children.Add(m_PrgSubTitleCtrl);
        }

        private Label CreateLabel()
        {
            var ctrl = CCommon.CreateLabel("_");
            // The constant 20 is passed through the configuration's display-size scaling rather
            // than used directly.
            ctrl.FontSize = CProgrammKonfigurationBase.GetAnzeigeGroesse(DefaultTitleFontSize);
            ctrl.LineBreakMode = LineBreakMode.MiddleTruncation;
            ctrl.BackgroundColor = MFColors.m_MenuBk;
            ctrl.TextColor = MFColors.m_MenuBtnText;
            ctrl.HorizontalOptions = LayoutOptions.CenterAndExpand;
            ctrl.VerticalOptions = LayoutOptions.Fill;
            ctrl.HorizontalTextAlignment = TextAlignment.Center;
            return ctrl;
        }

        public void UpdateTitle()
        {
            UpdateText(m_PrgTitleCtrl, m_Parent.GetPageTitle());
            UpdateText(m_PrgSubTitleCtrl, m_Parent.GetPageSubTitle());
        }

        private static void UpdateText(Label lbl, String Text)
        {
            // A hidden label takes no space in the stack, so an empty subtitle leaves the title
            // alone in the column.
            lbl.IsVisible = (!String.IsNullOrEmpty(Text));
            lbl.Text = Text;
        }

        public Label GetUeberschriftLabel()
        {
            return m_PrgTitleCtrl;
        }
    }
}
