/*
 * Bulk check modes, where SA_TOGGLE is a second name for ToggleAll.
 */
namespace ObbeNex.DataTemplates
{
    public enum T_SelectAll
    {
        SelectAll,
        DeselectAll,
        ToggleAll,
        SA_TOGGLE = ToggleAll
    }
}
