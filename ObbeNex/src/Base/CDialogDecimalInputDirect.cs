/*
 * Abstract keypad dialog for typing a number as text, holding a CTastaturGridCtrl that owns the
 * edited string. Derived classes assign OnNewStringValue to parse and check the text, and they
 * supply the decimal count that the keypad reads back through AnzahlNachkommastellen. The controls
 * are added in OnShow rather than in the constructor, so m_OldValue, DoSupportVorzeichen and
 * UpdateTexte take effect when set before showing. On OK the raw text goes to OnNewStringValue,
 * and a failed result is returned in place of OK.
 */
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;
using ObbeNex.Pages;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public abstract class CDialogDecimalInputDirect : CDialogBaseCtrl
    {

        public class CTastaturGridCtrl : CTastaturGridCtrlBase
        {
            CDialogDecimalInputDirect m_Parent;
            internal string m_ValueTitle, m_Einheit;

            public CTastaturGridCtrl(CDialogDecimalInputDirect _Parent, string _ValueTitle, string _Einheit, string CurValue)
            {
                m_Parent = _Parent;
                m_ValueTitle = _ValueTitle;
                m_Einheit = _Einheit;
                m_ValueText = CurValue;
            }
            protected override string GetLabelText() => m_ValueTitle;

            /// <summary>
            /// Appends the unit after a space when one is given, e.g. value "12" and unit "kg" give
            /// "12 kg"; with no unit the bare value is shown.
            /// </summary>
            protected override string GetLabelValueText()
            {
                string Text = GetValueText();
                if (!string.IsNullOrEmpty(m_Einheit))
                    Text += " " + m_Einheit;
                return Text;
            }

            protected override string GetValueText() => m_ValueText;

            protected override int AnzahlNachkommastellen() => m_Parent.AnzahlNachkommastellen();
        }

        protected delegate CSuccessResult T_OnNewStringValue(string Text);

        protected T_OnNewStringValue OnNewStringValue;
        public string m_OldValue;
        protected CTastaturGridCtrl m_TastaturGrid;
        bool m_bSupportVorzeichen;

        protected abstract int AnzahlNachkommastellen();

        public CDialogDecimalInputDirect(string ValueTitle, string CurValue, string Einheit, string _Title = "Wert eingeben", bool bEmbedInScrollView = false) : base(_Title, bEmbedInScrollView: bEmbedInScrollView)
        {
            m_TastaturGrid = new CTastaturGridCtrl(this, ValueTitle, Einheit, CurValue);
        }
        /// <summary>
        /// Only stores the new texts; the labels pick them up when OnShow calls UpdateLabelText.
        /// </summary>
        public void UpdateTexte(string ValueTitle, string CurValue, string Einheit, string Title)
        {
            m_TastaturGrid.m_ValueTitle = ValueTitle;
            m_TastaturGrid.m_ValueText = CurValue;
            m_TastaturGrid.m_Einheit = Einheit;
            m_Title = Title;
        }
        public void DoSupportVorzeichen() => m_bSupportVorzeichen = true;

        public override void OnShow()
        {
            m_TastaturGrid.UpdateLabelText();
            // A non-empty previous value adds a "bisher:" label above the input.
            if (!string.IsNullOrEmpty(m_OldValue))
            {
                Add(CCommon.CreateLabel("bisher: " + m_OldValue));
            }
            Add(m_TastaturGrid.GetCurrentInputLabelCtrl());
            Add(m_TastaturGrid.GetMainView());
            if (m_bSupportVorzeichen)
                Add(m_TastaturGrid.CreateButtonToggleVorzeichen());
        }
        public override Task<CSuccessResult> CanCloseDialogWithOK()
        {
            // With no delegate assigned, any text is accepted.
            if (OnNewStringValue != null)
            {
                CSuccessResult Res = OnNewStringValue?.Invoke(m_TastaturGrid.m_ValueText);
                if (!CSuccessResult.Success(Res))
                    return Task.FromResult(Res);
            }
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
