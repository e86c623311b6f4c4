/*
 * A clickable box whose click toggles Checked between set and clear.
 */
using Xamarin.Forms;

namespace ObbeNex.Controls.RadioButton
{
    public class CustomCheckBox : CustomRadioOrCheckButtonBase
    {
        protected override void OnClick()
        {
            Checked = !Checked;
        }
    }
}
