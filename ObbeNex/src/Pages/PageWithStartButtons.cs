/*
 * Builds a page from a vertical, scrollable stack of centered texts and start buttons. Each
 * AddContent call creates a new stack, wraps it in a helper kept in m_StartViews, and then lets
 * the derived class fill it through AddStartViews. AddStartTextNormal and AddStartButton write
 * into m_StartViews, so they only work once AddContent has set it.
 */
using System;
using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Seite aus untereinander stehenden Texten und Start-Buttons (Kacheln). Der Inhalt wird bei
    /// jedem Aufbau der Seite über AddStartViews neu erzeugt.
    /// </summary>
    public abstract class PageWithStartButtons : PageBaseWithProgress
    {
        /// <summary>
        /// Null until the first AddContent, then replaced by every later call.
        /// </summary>
        protected PageWithStartButtonsHelper m_StartViews;

        public PageWithStartButtons() : base()
        {
        }

        protected abstract void AddStartViews();

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            // Gap and top and bottom padding share one value, so both scale with the display size
            // setting.
            StackLayout StartViews = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Spacing = PageWithStartButtonsHelper.DefaultFramePadding,
                Padding = new Thickness(0, PageWithStartButtonsHelper.DefaultFramePadding),
            };
            // Set before AddStartViews, because the add helpers write into it.
            m_StartViews = new PageWithStartButtonsStacklayoutHelper(StartViews);
            AddStartViews();
            // The scroll view keeps a long column of buttons reachable on small screens.
            Parent.Children.Add(new ScrollView() { Content = StartViews, VerticalOptions = LayoutOptions.FillAndExpand });
        }

        /// <summary>
        /// The label is returned so callers can change its text later (e.g. a live preview).
        /// </summary>
        protected Label AddStartTextNormal(string Text)
        {
            Label Lbl = CCommon.CreateTextLabel(Text);
            Lbl.HorizontalOptions = LayoutOptions.FillAndExpand;
            Lbl.HorizontalTextAlignment = TextAlignment.Center;
            m_StartViews.AddToStartViews(Lbl);
            return Lbl;
        }

        protected CStartButton AddStartButton(string Bezeichnung, T_StartAction StartAction, Func<bool> IsCurrentlyEnabled = null)
        {
            return AddStartButton(new CStartButton(Bezeichnung, StartAction, IsCurrentlyEnabled));
        }

        protected CStartButton AddStartButton(CStartButton Button)
        {
            m_StartViews.AddToStartViews(Button.GetMainView(null));
            return Button;
        }
    }
}
