/*
 * Builds a display-settings tab from two frames: one for text size and one for dark mode. The
 * text-size frame maps the stored percentage factor in CProgrammKonfigurationBase onto a slider
 * running from 0 to 100. Every slider change converts back, writes the factor into that global
 * setting at once, and refreshes a percent label and a sample text. Five preset buttons only move
 * the slider, so their values reach the setting through the same ValueChanged handler and
 * conversion.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Pairs a percentage factor with a word, and a text-size button shows both; for example 125
    /// with "größer" becomes the caption "125% größer".
    /// </summary>
    public class CTextanzeigeFesteGroesse
    {
        public int m_Faktor;
        public string m_Text;
        public CTextanzeigeFesteGroesse(int _Faktor, string _Text)
        {
            m_Faktor = _Faktor;
            m_Text = _Text;
        }
    }

    public class CTabHeaderCtrlItem_KonfigurationAnzeige : CTabHeaderCtrlItem_FrameContentList
    {
        CFrameContent_MitTextgroesseSlider m_FrameContent_MitSlider;
        CFrameContent_Darkmode m_FrameContent_DarkMode;

        public CTabHeaderCtrlItem_KonfigurationAnzeige(PageBaseWithProgress _ParentContentPage) : base(_ParentContentPage, "Anzeige")
        {
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            // The frame is built anew on each call, seeded with the global factor as it stands at
            // that moment plus the configured lower and upper bounds.
            m_FrameContent_MitSlider = new CFrameContent_MitTextgroesseSlider(m_ParentContentPage, CProgrammKonfigurationBase.m_ProzentFaktorAnzeigeGroesse, CProgrammKonfigurationBase.MinProzentFaktor, CProgrammKonfigurationBase.MaxProzentFaktor, "Textdarstellung");
            m_FrameContent_DarkMode = new CFrameContent_Darkmode(m_ParentContentPage);
            content.Add(m_FrameContent_MitSlider);
            content.Add(m_FrameContent_DarkMode);
        }

        private class CTextSizeButton : CStartButton
        {
            private int m_FontFaktor;

            public CTextSizeButton(CTextanzeigeFesteGroesse Item, T_StartAction _StartAction) : base(string.Format("{0}% {1}", Item.m_Faktor, Item.m_Text), _StartAction)
            {
                m_FontFaktor = Item.m_Faktor;
            }

            /// <summary>
            /// Uses this button's own factor, not the global setting, so each preset caption is
            /// sized by the factor it sets.
            /// </summary>
            protected override int GetFontSize()
            {
                return CProgrammKonfigurationBase.GetAnzeigeGroesse(16, m_FontFaktor);
            }

            public override View CreateMainView(View OtherMainContent)
            {
                // The label is adjusted only after the base has built the view, and that view is
                // returned unchanged.
                View V = base.CreateMainView(OtherMainContent);
                m_Label.VerticalTextAlignment = TextAlignment.Center;
                m_Label.VerticalOptions = LayoutOptions.CenterAndExpand;
                return V;
            }
        }

        private class CFrameContent_MitTextgroesseSlider : CFrameContent
        {
            /// <summary>
            /// m_Current, m_Minimum and m_Maximum are in percent-factor units; only the slider
            /// itself works on the 0 to 100 scale.
            /// </summary>
            int m_Current;
            int m_Minimum;
            int m_Maximum;
            private List<CTextanzeigeFesteGroesse> m_FesteGroessen;
            private Label m_LabelSliderValue;
            private Label m_LabelSampleText;
            private Slider slider;
            public CFrameContent_MitTextgroesseSlider(PageBaseWithProgress _Parent,
                                     int _Current,
                                     int _Minimum,
                                     int _Maximum,
                                     string _FrameTitle = "") : base(_Parent, _FrameTitle)
            {
                m_Current = _Current;
                m_Minimum = _Minimum;
                m_Maximum = _Maximum;
                // Presets run from 50 to 150 percent; a preset outside the bounds is still clamped
                // on its way through CalcValueForSlider and CalcValueForResult.
                m_FesteGroessen = new List<CTextanzeigeFesteGroesse>();
                m_FesteGroessen.Add(new CTextanzeigeFesteGroesse(50, "klein"));
                m_FesteGroessen.Add(new CTextanzeigeFesteGroesse(75, "kleiner"));
                m_FesteGroessen.Add(new CTextanzeigeFesteGroesse(100, "normal"));
                m_FesteGroessen.Add(new CTextanzeigeFesteGroesse(125, "größer"));
                m_FesteGroessen.Add(new CTextanzeigeFesteGroesse(150, "groß"));

            }

            protected override View CreateContent()
            {
            m_LabelSampleText = CCommon.CreateTextLabel("Textbeispiel");
                m_LabelSampleText.HorizontalOptions = LayoutOptions.CenterAndExpand;
                m_LabelSampleText.HorizontalTextAlignment = TextAlignment.Center;
                
                m_LabelSliderValue = CCommon.CreateTextLabel("100%");
                m_LabelSliderValue.HorizontalOptions = LayoutOptions.End;

                slider = new Slider
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ThumbColor = MFColors.m_MFBlau,
                    MinimumTrackColor = MFColors.m_MFBlau,
                    MaximumTrackColor = MFColors.m_ColorForeground,
                    Minimum = 0,
                    Maximum = 100,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The handler is attached before Value is assigned, so a change from the slider's
                // initial value already fills the percent label and the sample font size.
                slider.ValueChanged += new EventHandler<ValueChangedEventArgs>(OnSliderValueChanged);
                slider.Value = CalcValueForSlider(m_Current);

                StackLayout sl = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { slider, m_LabelSliderValue }
                };
                StackLayout main = new StackLayout()
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { sl, m_LabelSampleText }
                };
                // Each iteration has its own foreach variable, so every delegate captures its own
                // preset rather than the last one.
                foreach (CTextanzeigeFesteGroesse Item in m_FesteGroessen)
                {
                    CTextSizeButton Button = new CTextSizeButton(Item, delegate ()
                        {
                            // Setting Value raises ValueChanged, so the preset is stored through
                            // OnSliderValueChanged and rounded back to an integer factor there.
                            slider.Value = CalcValueForSlider(Item.m_Faktor);
                        }
                    );
                    main.Children.Add(Button.GetMainView(null));
                }
                return main; 
            }

            private double CalcValueForSlider(int val)
            {
                // Calc receives the factor together with the point pairs (m_Minimum, 0) and
                // (m_Maximum, 100), and whatever it returns is clamped to the slider range. For
                // example, 104.2 becomes 100 and -3 becomes 0.
                double result = CLineareInterpolation.Calc(val, m_Minimum, 0, m_Maximum, 100);
                if (result < 0)
                {
                    return 0;
                }
                if (result > 100)
                {
                    return 100;
                }
                return result;
            }

            private int CalcValueForResult(double val)
            {
                // Adding 0.5 before the int cast rounds non-negative results to the nearest
                // integer: 124.6 gives 125.1 and so 125, while 124.4 gives 124.9 and so 124. The
                // result is then clamped to m_Minimum..m_Maximum.
                int result = (int)(0.5 + CLineareInterpolation.Calc(val, 0, m_Minimum, 100, m_Maximum));
                if (result < m_Minimum)
                {
                    return m_Minimum; 
                }
                if (result > m_Maximum)
                {
                    return m_Maximum;
                }
                return result;
            }

            void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
            {
                // The global factor is written on every value change, including while dragging,
                // with no separate confirm step in this class.
                CProgrammKonfigurationBase.m_ProzentFaktorAnzeigeGroesse = CalcValueForResult(e.NewValue);
                m_LabelSliderValue.Text = String.Format(" {0}%", CProgrammKonfigurationBase.m_ProzentFaktorAnzeigeGroesse);
                m_LabelSampleText.FontSize = CProgrammKonfigurationBase.GetAnzeigeGroesse(16, CProgrammKonfigurationBase.m_ProzentFaktorAnzeigeGroesse);

            }
            /// <summary>
            /// Reads the slider field, so CreateContent must have run first; before that the slider
            /// is null.
            /// </summary>
            public int m_CurrentSelectedValue()
            {
                return CalcValueForResult(slider.Value);
            }
        }
    }
}
