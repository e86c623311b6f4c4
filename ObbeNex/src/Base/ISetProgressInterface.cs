/*
 * Progress reporting, either as an indeterminate message or as a current value against a total,
 * with text.
 */
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public interface ISetProgressInterface
    {
        void SetProgressIndeterminate(string MsgText);

        void SetProgress(double Current, double Count, string strProgressText);
    }
}
