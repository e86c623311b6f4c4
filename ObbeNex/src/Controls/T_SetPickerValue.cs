using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
     /// <summary>
     /// Callback that receives an integer value to apply and returns nothing.
     /// </summary>
     public delegate void T_SetPickerValue(int Val);
}
