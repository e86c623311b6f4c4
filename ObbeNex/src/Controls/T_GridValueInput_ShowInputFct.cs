using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    /// <summary>
    /// Parameterless delegate whose bool result decides whether an input is shown.
    /// </summary>
    public delegate bool T_GridValueInput_ShowInputFct();
}
