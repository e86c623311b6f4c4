using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    /// <summary>
    /// Predicate over an integer value that returns true or false for each value.
    /// </summary>
    public delegate bool T_SetPickerValueFilter(int Val);
}
