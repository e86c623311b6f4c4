/*
 * Lays out a check mark and a text label side by side, keeps the mark in step with Checked, and
 * raises CheckedChanged on each real change. A tap on the row is handed to the subclass's OnClick.
 */
using System;
using Xamarin.Forms;

namespace ObbeNex.Controls.RadioButton
{
    public abstract class CustomRadioOrCheckButtonBase : StackLayout
    {
        RadioCheckMark m_CheckMark;
        Label m_Label;

        public int m_ID { get; set; }

        public event EventHandler<bool> CheckedChanged;

        bool _Checked;
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                // Assigning the current value again does nothing: the mark is not touched and no
                // event fires.
                if (_Checked != value)
                {
                    _Checked = value;
                    m_CheckMark.m_Checked = _Checked;
                    CheckedChanged?.Invoke(this, value);
                }
            }
        }

        public CustomRadioOrCheckButtonBase()
        {
            m_CheckMark = new RadioCheckMark();
            m_Label = Base.CCommon.CreateTextLabel("");

            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.Start;
            Children.Add(m_CheckMark);
            Children.Add(m_Label);

            // The gesture is attached to the whole row, so tapping either the label or the mark
            // triggers OnClick.
            Base.CCommon.AddTapGesture(this, OnClick, null);
        }

        /// <summary>
        /// Runs on each tap. The base class never changes Checked on a tap, so this method must do
        /// it.
        /// </summary>
        protected abstract void OnClick();

        public string Text
        {
            get { return m_Label.Text; }
            set { m_Label.Text = value; }
        }
    }
}
