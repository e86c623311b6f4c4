/*
 * Delegate type for a parameterless check that returns true or false.
 */
using ObbeNex.DataTemplates;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public delegate bool T_HasZugriffsRechtFct();
}
