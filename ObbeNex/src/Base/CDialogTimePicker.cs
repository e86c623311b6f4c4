/*
 * Time picker dialogs with two interchangeable inputs: a pair of numeric entries and a pair of
 * wheels, each for hour and minute. Which pair is visible follows the shared static flag
 * CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld, which CToggleInput flips. Every change in
 * either pair is read back from the visible pair, copied into the hidden pair and reported through
 * OnChangedTime, so switching modes keeps the time. OK validates the visible pair and raises
 * OnSelEndOKTime. CDialogTimespanPicker reuses this for durations by converting to and from T_Zeit
 * and re-raising the events with T_ZeitSpanne values.
 */
using Xamarin.Forms;
using ObbeNex.Controls;
using ObbeNex.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;

namespace ObbeNex.Base
{
    public class CToggleInput
    {
        CShortcutImage m_MainView;
        public Action OnToggledInput;
        /// <summary>
        /// One converter instance is shared by all CToggleInput objects.
        /// </summary>
        static ObbeNex.ValueConverter.GetImageSourceFromName Converter = new ObbeNex.ValueConverter.GetImageSourceFromName();

        public CToggleInput()
        {
            m_MainView = CCommon.CreateShortcutImage("tastatur.png", OnToggleInput);
            m_MainView.HorizontalOptions = LayoutOptions.End;
            m_MainView.BackgroundColor = MFColors.m_ColorWindowBackground;
            UpdateImage();
        }
        void OnToggleInput()
        {
            // The flag is static, so the choice applies to every dialog that reads it, not only
            // this one.
            CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld = !CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld;
            UpdateImage();
            OnToggledInput?.Invoke();
        }
        void UpdateImage()
        {
            // Shows the icon of the other mode: the wheel image while entries are active, the
            // keyboard image while wheels are.
            m_MainView.Source = Converter.GetImageSource(
                CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld ? "scrollrad.png" : "tastatur.png");
        }
        public View GetMainView() => m_MainView;
    }

    public class CDialogTimePicker : CDialogBaseCtrlWithPicker
    {
        public event EventHandler<T_Zeit> OnSelEndOKTime;
        public event EventHandler<T_Zeit> OnChangedTime;
        PageBaseWithProgress m_ParentPage;
        CToggleInput m_ToggleInput;
        StackLayout m_WheelInput, m_EntryInput;
        CWheelPicker m_HourPicker, m_MinutePicker;
        Entry m_HourInput, m_MinuteInput;

        public CDialogTimePicker(PageBaseWithProgress _ParentPage, T_Zeit Zeit, string _Title = "Zeit wählen") : base(_Title, false)
        {
            m_ParentPage = _ParentPage;
            m_ToggleInput = new CToggleInput();
            m_ToggleInput.OnToggledInput += OnToggledInput;
            m_EntryInput = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            m_WheelInput = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            // Zeit.Stunde is used directly as the start index, and GetInputZeit reads the index
            // back as the hour, so index and value coincide.
            m_HourPicker = CreateWheelPicker(Zeit.Stunde, new CWheelPickerData_Hour());
            m_HourPicker.OnChangedIndex += OnChangedPickerIndex;
            m_MinutePicker = CreateWheelPicker(Zeit.Minute, new CWheelPickerData_Minute());
            m_MinutePicker.OnChangedIndex += OnChangedPickerIndex;
            // Hours are unpadded and minutes have two digits, e.g. 7 and 5 give "7" and "05".
            m_HourInput = CreateZeitEntry("{0}", Zeit.Stunde);
            m_MinuteInput = CreateZeitEntry("{0:00}", Zeit.Minute);
            // Both pairs are built and added; OnChangedVisibility then hides the inactive one.
            BuildInput(m_EntryInput, m_HourInput, m_MinuteInput);
            BuildInput(m_WheelInput, m_HourPicker, m_MinutePicker);
            Add(m_EntryInput);
            Add(m_WheelInput);
            Add(m_ToggleInput.GetMainView());
            OnChangedVisibility();
        }
        /// <summary>
        /// Called from the constructor. GetEndungStunde and GetEndungMinute are virtual, and C#
        /// calls the overrides even during base construction, so CDialogTimespanPicker's suffixes
        /// appear.
        /// </summary>
        void BuildInput(StackLayout Parent, View HourInput, View MinuteInput)
        { 
            Parent.Children.Add(HourInput);
            Parent.Children.Add(CreateTextLabel(GetEndungStunde()));
            Parent.Children.Add(MinuteInput);
            Parent.Children.Add(CreateTextLabel(GetEndungMinute()));
        }
        Label CreateTextLabel(string Text)
        {
            Label Label = CCommon.CreateTextLabel(Text);
            Label.VerticalOptions = LayoutOptions.Center;
            return Label;
        }

        Entry CreateZeitEntry(string Format, int Zeit)
        {
            CMyEntry Entry = CCommon.CreateEntry("");
            Entry.HorizontalOptions = LayoutOptions.FillAndExpand;
            Entry.HorizontalTextAlignment = TextAlignment.Center;
            Entry.Keyboard = Keyboard.Numeric;
            Entry.Text = string.Format(Format, Zeit);
            Entry.TextChanged += OnTextChanged;
            return Entry;
        }
        void OnChangedVisibility()
        {
            // Exactly one of the two rows is visible at a time.
            m_WheelInput.IsVisible = !CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld;
            m_EntryInput.IsVisible = CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld;
        }
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            OnChangedTimeValue();
        }
        private void OnChangedPickerIndex(object sender, int e)
        {
            OnChangedTimeValue();
        }
        private void OnChangedTimeValue()
        {
            // GetInputZeit reads the visible pair whichever control fired, so values pushed into
            // the hidden pair reproduce the same time. Invalid entry text changes nothing and
            // raises no event.
            if (CSuccessResult.Success(GetInputZeit(out T_Zeit NewZeit)))
            {
                if (CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld)
                {
                    m_HourPicker.SetNewIndex(NewZeit.Stunde);
                    m_MinutePicker.SetNewIndex(NewZeit.Minute);
                }
                else
                {
                    m_HourInput.Text = string.Format("{0}", NewZeit.Stunde);
                    m_MinuteInput.Text = string.Format("{0:00}", NewZeit.Minute);
                }
                OnChangedTime?.Invoke(this, NewZeit);
            }
        }

        protected virtual string GetEndungStunde() => "Uhr";
        protected virtual string GetEndungMinute() => "";

        /// <summary>
        /// Adds a blue, vertically centred label to the dialog, skipping null or empty text.
        /// </summary>
        void AddLabel(string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            Label Label = CCommon.CreateTextLabel(Text);
            Label.VerticalOptions = LayoutOptions.FillAndExpand;
            Label.VerticalTextAlignment = TextAlignment.Center;
            Label.TextColor = MFColors.m_MFBlau;
            Add(Label);
        }


        /// <summary>
        /// Checks the hour first, so an invalid hour is reported before the minute; hours must lie
        /// within 0 to 23 and minutes within 0 to 59.
        /// </summary>
        CSuccessResult GetEntryInputValue(out int Stunde, out int Minute)
        {
            Stunde = Minute = 0;
            CSuccessResult Res = CCommon.GetMinMaxValue_Int(m_HourInput.Text, 0, 23, out Stunde, "Stunde");
            if (!CSuccessResult.Success(Res))
                return Res;
            Res = CCommon.GetMinMaxValue_Int(m_MinuteInput.Text, 0, 59, out Minute, "Minute");
            if (!CSuccessResult.Success(Res))
                return Res;
            return CSuccessResult.OK();
        }
        CSuccessResult GetInputZeit(out T_Zeit NewZeit)
        {
            NewZeit = null;
            if (CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld)
            {
                CSuccessResult Res = GetEntryInputValue(out int Stunde, out int Minute);
                if (!CSuccessResult.Success(Res))
                    return Res;
                NewZeit = new T_Zeit(Stunde, Minute, 0);
                return CSuccessResult.OK();
            }

            // Wheel indices become hour and minute directly; seconds are always 0, as in entry
            // mode.
            NewZeit = new T_Zeit(m_HourPicker.m_nCurIndex, m_MinutePicker.m_nCurIndex, 0);
            if (!NewZeit.IsValid())
                return CSuccessResult.Fehler("Bitte Zeit wählen");
            return CSuccessResult.OK();
        }

        public override Task<CSuccessResult> CanCloseDialogWithOK()
        {
            CSuccessResult Res = GetInputZeit(out T_Zeit NewZeit);
            if (!CSuccessResult.Success(Res))
                return Task.FromResult(Res);
            // Raised only when the visible input holds a valid time.
            OnSelEndOKTime?.Invoke(this, NewZeit);
            return Task.FromResult(CSuccessResult.OK());
        }

        void OnToggledInput()
        {
            OnChangedVisibility();
            UpdateFocus();
        }
        void UpdateFocus()
        {
            // Only entry mode takes focus, after 250 ms and marshalled to the main thread.
            if (CProgrammKonfigurationBase.m_ZeiteingabeAlsEditFeld)
                Device.StartTimer(TimeSpan.FromMilliseconds(250), () => {
                    Device.BeginInvokeOnMainThread(() => m_HourInput.Focus());
                    return false;
                });
        }
        public override void OnShow()
        {
            base.OnShow();
            UpdateFocus();
        }
    }

    /// <summary>
    /// Duration variant: the span's hours, minutes and seconds seed the base picker, and the base
    /// events are re-raised as T_ZeitSpanne.
    /// </summary>
    public class CDialogTimespanPicker : CDialogTimePicker
    {
        /// <summary>
        /// These new events hide the base ones; code holding a CDialogTimePicker reference still
        /// subscribes to the T_Zeit events.
        /// </summary>
        public new event EventHandler<T_ZeitSpanne> OnSelEndOKTime;
        public new event EventHandler<T_ZeitSpanne> OnChangedTime;
        public CDialogTimespanPicker(PageBaseWithProgress _ParentPage, T_ZeitSpanne Zeit, string _Title = "Zeit wählen") : base(_ParentPage, new T_Zeit(Zeit.Stunden, Zeit.Minuten, Zeit.Sekunden), _Title)
        {
            // The seconds re-raised here are always 0, because GetInputZeit builds the time with 0
            // seconds.
            base.OnSelEndOKTime += (object o, T_Zeit e) => { OnSelEndOKTime?.Invoke(o, new T_ZeitSpanne(e.Stunde, e.Minute, e.Sekunde)); };
            base.OnChangedTime += (object o, T_Zeit e) => { OnChangedTime?.Invoke(o, new T_ZeitSpanne(e.Stunde, e.Minute, e.Sekunde)); };

        }
        protected override string GetEndungStunde() => "Std";
        protected override string GetEndungMinute() => "Min";
    }
}
