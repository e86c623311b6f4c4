/*
 * A clickable button that a click can check but never uncheck.
 */
using Xamarin.Forms;

namespace ObbeNex.Controls.RadioButton
{
	public class CustomRadioButton: CustomRadioOrCheckButtonBase
	{
		protected override void OnClick()
		{
			if (!Checked) Checked = true;
		}
	}
}
