/*
 * Declares an internal class CDialogStringPickerItem with no members.
 */
namespace ObbeNex.Base
{
    class CDialogStringPickerItem
    {
    }
}
