/*
 * Builds a small "please wait" panel: a label, a running activity indicator and a progress bar
 * that starts hidden, stacked vertically in one container that a page places through GetMainView.
 * SetProgress and SetProgressIndeterminate switch between the bar and the spinner and can replace
 * the label text. Both queue their work with Device.BeginInvokeOnMainThread, so background code
 * can call them and the change happens later on the UI thread. IsVisible shows or hides the whole
 * container and reapplies the label colors each time it is shown. AddAbbrechen puts a single
 * cancel button below the other children.
 */
using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public class CProgressControl
    {
        /// <summary>
        /// Label text used when the constructor gets no Text argument.
        /// </summary>
        public const string DefaultText = "Bitte warten...";

        StackLayout m_CtrlProgressContainer;
        Label m_CtrlProgressLblBitteWarten;
        ActivityIndicator m_CtrlProgress_ActivityIndicator;
        ProgressBar m_CtrlProgress_ProgressBar;
        View m_CancelButton;

        /// <summary>
        /// With bVerticalExpand false the container keeps its default vertical options and so does
        /// not center itself in the free vertical space of its parent.
        /// </summary>
        public CProgressControl(bool bVerticalExpand = true, string Text = DefaultText)
        {
            m_CtrlProgressLblBitteWarten = CCommon.CreateLabel(Text);
            m_CtrlProgressLblBitteWarten.HorizontalOptions = LayoutOptions.CenterAndExpand;

            m_CtrlProgress_ActivityIndicator = new ActivityIndicator
            {
                IsRunning = true,
                Color = MFColors.m_MFBlau
            };

            // The bar starts hidden so the spinner shows first; the first SetProgress call swaps
            // the two.
            m_CtrlProgress_ProgressBar = new ProgressBar { ProgressColor = MFColors.m_MFBlau, IsVisible = false, HeightRequest = 4 };
            m_CtrlProgressContainer = new StackLayout { Orientation = StackOrientation.Vertical };
            m_CtrlProgressContainer.HorizontalOptions = LayoutOptions.CenterAndExpand;
            // Child order is label, spinner, bar; a cancel button added by AddAbbrechen comes
            // after all three.
            m_CtrlProgressContainer.Children.Add(m_CtrlProgressLblBitteWarten);
            m_CtrlProgressContainer.Children.Add(m_CtrlProgress_ActivityIndicator);
            m_CtrlProgressContainer.Children.Add(m_CtrlProgress_ProgressBar);

            if (bVerticalExpand)
            {
                m_CtrlProgressContainer.VerticalOptions = LayoutOptions.CenterAndExpand;
            }
        }

        /// <summary>
        /// The bar shows Current / Count, e.g. Current 3 and Count 4 give 0.75; a null
        /// strProgressText leaves the label as it is.
        /// </summary>
        public void SetProgress(double Current, double Count, string strProgressText = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!m_CtrlProgress_ProgressBar.IsVisible)
                {
                    m_CtrlProgress_ActivityIndicator.IsVisible = false;
                    m_CtrlProgress_ProgressBar.IsVisible = true;
                }
                // Both values must be positive, which also keeps Count 0 out of the division; a
                // call with Current 0 keeps the bar at its previous value.
                if (Current > 0 && Count > 0)
                {
                    m_CtrlProgress_ProgressBar.Progress = Current / Count;
                }
                if (strProgressText != null)
                {
                    m_CtrlProgressLblBitteWarten.Text = strProgressText;
                }
            });
        }

        /// <summary>
        /// Opposite of SetProgress: the spinner is shown and the bar hidden, and the bar keeps its
        /// last Progress value for a later SetProgress.
        /// </summary>
        public void SetProgressIndeterminate(string strProgressText = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!m_CtrlProgress_ActivityIndicator.IsVisible)
                {
                    m_CtrlProgress_ActivityIndicator.IsVisible = true;
                    m_CtrlProgress_ProgressBar.IsVisible = false;
                }
                if (strProgressText != null)
                {
                    m_CtrlProgressLblBitteWarten.Text = strProgressText;
                }
            });
        }

        /// <summary>
        /// The setter runs at once on the calling thread, unlike the two progress methods, and
        /// takes the current MFColors values each time the panel becomes visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_CtrlProgressContainer.IsVisible;
            }
            set
            {
                m_CtrlProgressContainer.IsVisible = value;
                if (value)
                {
                    m_CtrlProgressLblBitteWarten.TextColor = MFColors.m_ColorForeground;
                    m_CtrlProgressLblBitteWarten.BackgroundColor = MFColors.m_ColorWindowBackground;
                }
            }
        }

        public View GetMainView()
        {
            return m_CtrlProgressContainer;
        }

        /// <summary>
        /// Any earlier cancel button is removed first, so repeated calls leave only one button,
        /// wired to the latest action.
        /// </summary>
        public void AddAbbrechen(System.Action action)
        {
            if (m_CancelButton != null)
            {
                m_CtrlProgressContainer.Children.Remove(m_CancelButton);
            }


            // A null action is allowed; the button then does nothing when pressed.
            m_CancelButton = new ObbeNex.Base.CStartButton("Abbrechen", () =>
            {
                action?.Invoke();
            }).GetMainView(null);
            m_CancelButton.HorizontalOptions = LayoutOptions.Center;

            m_CtrlProgressContainer.Children.Add(m_CancelButton);
        }


    }
}
