/*
 * Dialog frame with a counter that limits the number of laying areas. The count starts at 4 and is
 * changed in steps of one by a left and a right image button. Every change goes through the
 * m_AnzahlBereiche setter, which enforces a minimum of 1 and refreshes the value label. The layout
 * is built once in the constructor and returned by CreateContent.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CBereichsoptimierungEingabe : CDialogFrame
    {
        StackLayout Main;
        /// <summary>
        /// The setter ignores values below 1 and unchanged values, so only a real change updates
        /// the field and the label.
        /// </summary>
        public int m_AnzahlBereiche
        {
            get { return _AnzahlBereiche; }
            set
            {
                if (value >= 1  && _AnzahlBereiche != value)
                {
                    _AnzahlBereiche = value;
                    UpdateLblValue();
                }
            }
        }
        /// <summary>
        /// The field initializer bypasses the setter, so the constructor calls UpdateLblValue to
        /// show this starting value.
        /// </summary>
        int _AnzahlBereiche = 4;
        MFImageButton m_DecrBtn;
        MFImageButton m_IncrBtn;
        Label m_LblPreValue;
        Label m_LblValue;
        Label m_LblPostValue;

        public CBereichsoptimierungEingabe()
            : base("")
        {
            m_LblPreValue = CCommon.CreateTextLabel("Anzahl Verlegebereiche begrenzen auf");
            m_LblValue = CCommon.CreateTextLabel("");
            m_LblPostValue = CCommon.CreateTextLabel("Bereiche");
            m_LblPostValue.LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap;

            // The left button subtracts one and the right button adds one.
            m_DecrBtn = CreateIncrDecrButton("links.png", -1);
            m_IncrBtn = CreateIncrDecrButton("rechts.png", 1);

            StackLayout StackCount = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    m_DecrBtn,
                    m_LblValue,
                    m_IncrBtn,
                    m_LblPostValue,
                },
            };

            Main = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    m_LblPreValue,
                    StackCount,
                },
            };

            // Needed because the initial count never went through the setter, so the label would
            // otherwise stay empty.
            UpdateLblValue();
        }

        /// <summary>
        /// Each tap adds Incr through the property, so the lower limit applies: at 1, pressing the
        /// left button computes 0, which the setter rejects. The button is sized to half the
        /// default icon size.
        /// </summary>
        ObbeNex.Base.MFImageButton CreateIncrDecrButton(string IconID, int Incr)
        {
            var Result = CCommon.CreateShortcutImage(IconID);
            Result.Command = new Command(() =>
            {
                m_AnzahlBereiche += Incr;
            });
            Result.HeightRequest = CCommon.DefaultIconSize / 2;
            Result.WidthRequest = CCommon.DefaultIconSize / 2;

            return Result;
        }

        private void Slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            UpdateLblValue();
        }

        private void UpdateLblValue()
        {
            m_LblValue.Text = String.Format("{0}", m_AnzahlBereiche);
        }

        protected override string GetTitle()
        {
            return "Bereichsoptimierung";
        }

        protected override View CreateContent()
        {
            return Main;
        }
    }
}
