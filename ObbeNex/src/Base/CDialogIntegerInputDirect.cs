/*
 * Keypad dialog variant with no decimal places that parses the text as an int and raises
 * OnNewValue on success.
 */
using System;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CDialogIntegerInputDirect : CDialogDecimalInputDirect
    {
        public event EventHandler<int> OnNewValue;

        public CDialogIntegerInputDirect(string ValueTitle, string CurValue, string Einheit, string _Title = "Wert eingeben", bool bEmbedInScrollView = false) : base(ValueTitle, CurValue, Einheit, _Title, bEmbedInScrollView: bEmbedInScrollView)
        {
            OnNewStringValue = new T_OnNewStringValue(OnNewStringValueFct);
        }

        CSuccessResult OnNewStringValueFct(string Text)
        {
            // Text such as "1.5", an empty string or a number beyond the int range fails TryParse
            // and returns the input error instead of raising OnNewValue.
            if (!int.TryParse(Text, out int Val))
                return CCommon.GetFehler_WertEingabeFehlerhaft();
            OnNewValue?.Invoke(this, Val);
            return CSuccessResult.OK();
        }
        protected override int AnzahlNachkommastellen() => 0;
    }
}
