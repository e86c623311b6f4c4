using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
         /// <summary>
         /// Delegate type that supplies a text string on demand and takes no arguments.
         /// </summary>
         public delegate string T_GridValueInput_GetTextFct();
}
