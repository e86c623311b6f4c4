/*
 * Checkbox list items with a text, a checked state, and a bulk check operation driven by
 * T_SelectAll.
 */
namespace ObbeNex.DataTemplates
{
    public interface IItemMitCheckbox
    {
        string m_ListItemText { set; get; }
        bool m_ListItemChecked { set; get; }

        void SetCheck(T_SelectAll Mode);
    }
}
