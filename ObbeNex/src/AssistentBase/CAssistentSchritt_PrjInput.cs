/*
 * Labelled input pieces that a step can compose. The base class creates and adds a label; the
 * string variant adds an entry that mirrors each text change into m_Text and can reject empty
 * input when leaving. The date variant shows the current date on a button and opens a date picker
 * that updates the value, the button text and the parent page. Each piece expects CreateCtrl
 * before AddCtrl.
 */
using ObbeNex.Base;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentSchrittInputBase
    {
        protected CAssistentMainPage m_Parent;
        protected string m_strLabel;
        public Label m_Lbl;
        public CAssistentSchrittInputBase(CAssistentMainPage _Parent, string _strLabel)
        {
            m_Parent = _Parent;
            m_strLabel = _strLabel;
        }

        public virtual void CreateCtrl()
        {
            // Label text is the string given to the constructor, which also names the field in
            // error messages.
            m_Lbl = CCommon.CreateLabel(m_strLabel);
        }

        public virtual void AddCtrl(bool bIsHorizontal, StackLayout Parent)
        {
            Parent.Children.Add(m_Lbl);
        }

        public virtual Task<CSuccessResult> CanLeave()
        {
            return Task.FromResult(CSuccessResult.OK());
        }
    }

    public class CAssistentSchrittStringInput : CAssistentSchrittInputBase
    {
        public Entry m_Entry;
        /// <summary>
        /// Empty input is accepted unless a subclass clears this flag.
        /// </summary>
        public bool m_bAllowEmptyInput = true;
        public string m_Text { get; set; }
        public CAssistentSchrittStringInput(CAssistentMainPage _Parent, string _strLabel) : base(_Parent, _strLabel)
        {
            m_Parent = _Parent;
        }

        public override void CreateCtrl()
        {
            base.CreateCtrl();
            m_Entry = CCommon.CreateEntry(m_Text);
            // m_Text follows every edit through OnChangedEntry, so CanLeave checks the current
            // text without reading the entry.
            m_Entry.TextChanged += Entry_TextChanged;
        }

        public override void AddCtrl(bool bIsHorizontal, StackLayout Parent)
        {
            base.AddCtrl(bIsHorizontal, Parent);
            Parent.Children.Add(m_Entry);
        }

        /// <summary>
        /// Virtual so subclasses can react to each change after calling base to keep m_Text
        /// current.
        /// </summary>
        protected virtual void OnChangedEntry(string NewTextValue)
        {
            m_Text = NewTextValue;
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnChangedEntry(e.NewTextValue);
        }

        public override Task<CSuccessResult> CanLeave()
        {
            if (m_bAllowEmptyInput == false)
            {
                // Fails on null or ""; whitespace-only text passes.
                if (string.IsNullOrEmpty(m_Text) == true)
                {
                    // For example, with label "Projektname" the message is: Bitte "Projektname"
                    // eingeben.
                    return Task.FromResult(CSuccessResult.Fehler(string.Format("Bitte \"{0}\" eingeben.", m_strLabel)));
                }
            }

            return base.CanLeave();
        }

    }

    public class CAssistentSchrittDatumInput : CAssistentSchrittInputBase
    {
        public T_Datum m_Datum { get; set; }
        public Button m_LblDatum;
        public CAssistentSchrittDatumInput(CAssistentMainPage _Parent, string _strLabel = "Datum") : base(_Parent, _strLabel)
        {
            m_Datum = new T_Datum();
            // Starts as the current date until the user picks another.
            m_Datum.SetCurrent();
        }

        public override void CreateCtrl()
        {
            base.CreateCtrl();
            m_LblDatum = CCommon.CreateButton(m_Datum.ToString(), OnChangeDatum);
        }

        public override void AddCtrl(bool bIsHorizontal, StackLayout Parent)
        {
            base.AddCtrl(bIsHorizontal, Parent);
            Parent.Children.Add(m_LblDatum);
        }

        private void OnChangeDatum()
        {
            var Dlg = new CDialogDatePicker(m_Parent, m_Datum, "Datum wählen");
            Dlg.OnChangedDate += (o, e) =>
            {
                // The picked date is copied into the existing m_Datum, then the button text and
                // the parent page are refreshed to show it.
                m_Datum.CopyFrom(e);
                m_LblDatum.Text = m_Datum.ToString();
                m_Parent.ShowData();
            };
            m_Parent.ShowDialog(Dlg);
        }
    }

}
