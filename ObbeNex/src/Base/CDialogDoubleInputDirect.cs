/*
 * Concrete decimal keypad dialog that parses the entered text as a double, optionally checks it
 * against a range and raises OnNewValue with the accepted number. Cancelling runs OnCancel and
 * lets the dialog close.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;
using ObbeNex.Pages;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CDialogDoubleInputDirect : CDialogDecimalInputDirect
    {
        /// <summary>
        /// Decimal count offered by the keypad; it is public so callers can change it before
        /// showing, as CDialogGridValueInput does when it sets 3.
        /// </summary>
        public int m_AnzahlNachkommastellen = 2;
        public event EventHandler<double> OnNewValue;
        Double? m_MinValue, m_MaxValue;
        public Action OnCancel;

        public CDialogDoubleInputDirect(string ValueTitle, string CurValue, string Einheit, string _Title = "Wert eingeben", bool bEmbedInScrollView = false) : base(ValueTitle, CurValue, Einheit, _Title, bEmbedInScrollView: bEmbedInScrollView)
        {
            OnNewStringValue = new T_OnNewStringValue(OnNewStringValueFct);
        }

        public void SetMinMax(Double min, Double max)
        {
            m_MinValue = min; m_MaxValue = max;
        }
        protected virtual CSuccessResult OnNewStringValueFct(string Text)
        {
            if (!CCommon.GetValueFromString(Text, out Double Val))
                return CCommon.GetFehler_WertEingabeFehlerhaft();
            // The range check needs both bounds; SetMinMax sets them together, and without that
            // call any parsed value passes.
            if (m_MinValue.HasValue && m_MaxValue.HasValue)
            {
            CSuccessResult Res = CCommon.DDX_Double(Val, m_MinValue.Value, m_MaxValue.Value);
            if (!CSuccessResult.Success(Res))
                return Res;
            }
            // Raised only after parsing and the range check succeed.
            OnNewValue?.Invoke(this, Val);
            return CSuccessResult.OK();
        }
        protected override int AnzahlNachkommastellen() => m_AnzahlNachkommastellen;
        public override Task<CSuccessResult> CanCancelDialog()
        {
            OnCancel?.Invoke();
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
