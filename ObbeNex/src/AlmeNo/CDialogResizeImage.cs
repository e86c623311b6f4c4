/*
 * Dialog that picks a new image size as a percentage of the original with a slider, and shows the
 * resulting pixel size in a label. Each slider change recomputes the new size and colours the
 * label by whether that size is valid. OK is refused for an invalid size. Otherwise the chosen
 * size goes to the supplied callback, and its result becomes the outcome of the OK check.
 */
using ObbeNex.Base;
using SkiaSharp;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AlmeNo
{
    public class CDialogResizeImage : CDialogBaseCtrl
    {
        private Slider m_Slider = null;
        private Label m_Label = null;
        /// <summary>
        /// Working copy of the size, updated in place by the slider handler and handed to the
        /// callback on OK.
        /// </summary>
        private SKSizeI m_OriginalGroesse = new SKSizeI();
        private SKSizeI m_NeueGroesse = new SKSizeI();
        public delegate CSuccessResult T_OnSizeChanged(SKSizeI NewValue);

        private T_OnSizeChanged m_OnSizeChanged = null;
        public CDialogResizeImage(SKSizeI _OriginalGroesse, T_OnSizeChanged _OnSizeChanged) : base("Bildgröße", false)
        {
            m_OriginalGroesse = _OriginalGroesse;
            m_NeueGroesse = _OriginalGroesse;
            m_OnSizeChanged = _OnSizeChanged;

            m_Slider = new Slider
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ThumbColor = MFColors.m_MFBlau,
                MinimumTrackColor = MFColors.m_MFBlau,
                MaximumTrackColor = MFColors.m_ColorForeground,
                Minimum = 0,
                Maximum = 100
            };
            m_Label = CCommon.CreateTextLabel("");
            // The handler is attached before Value is set, so setting 75 raises ValueChanged and
            // fills the label at once instead of leaving it empty.
            m_Slider.ValueChanged += OnSliderValueChanged;
            m_Slider.Value = 75;
            Add(m_Slider);
            Add(m_Label);
        }

        /// <summary>
        /// A size is accepted only if both sides are positive and it differs from the original, so
        /// a slider at 0 (width 0) or at 100 (same size) counts as invalid.
        /// </summary>
        private bool HabeGueltigeNeueGroesse()
        {
            if (m_NeueGroesse.Width <= 0 || m_NeueGroesse.Height <= 0)
                return false;
            if (m_NeueGroesse == m_OriginalGroesse)
                return false;
            return true;
        }

        private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
        {
            StringBuilder Text = new StringBuilder("");
            Text.AppendFormat("{0:0}%", e.NewValue);
            // An original with a non-positive side yields 0x0, which HabeGueltigeNeueGroesse
            // rejects.
            if (m_OriginalGroesse.Width <= 0 || m_OriginalGroesse.Height <= 0)
                m_NeueGroesse = new SKSizeI(0, 0);
            else
            {
                // Width is rounded from the percentage, and height follows from the new width to
                // keep the aspect ratio; e.g. 1000x600 at 75%: width (int)(0.5+750)=750, height
                // 600*750/1000=450 in integer arithmetic, then (int)450.5=450.
                m_NeueGroesse.Width = (int)(0.5 + m_OriginalGroesse.Width * e.NewValue / 100);
                m_NeueGroesse.Height = (int)(0.5 + m_OriginalGroesse.Height * m_NeueGroesse.Width / m_OriginalGroesse.Width);
            }
            Text.AppendFormat(" {0}x{1}", m_OriginalGroesse.Width, m_OriginalGroesse.Height);
            Text.AppendFormat(" -> {0}x{1}", m_NeueGroesse.Width, m_NeueGroesse.Height);

            m_Label.TextColor = HabeGueltigeNeueGroesse() ? MFColors.m_ColorForeground : MFColors.m_GetRedColor;
            m_Label.Text = Text.ToString();
        }

        /// <summary>
        /// The callback runs synchronously and its result is wrapped in a completed task; without a
        /// callback a valid size simply yields OK.
        /// </summary>
        public override Task<CSuccessResult> CanCloseDialogWithOK()
        {
            if (!HabeGueltigeNeueGroesse())
                return Task.FromResult(CSuccessResult.Fehler("Die neue Größe ist ungültig."));
            if (m_OnSizeChanged != null)
                return Task.FromResult(m_OnSizeChanged.Invoke(m_NeueGroesse));
            return Task.FromResult(CSuccessResult.OK(null));
        }
    }
}
