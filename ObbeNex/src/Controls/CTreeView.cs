/*
 * Shows a tree as a flat list. The root fills a list with the entries to display, and that list
 * replaces the list view's items. Executing an entry runs its action and then rebuilds the list,
 * keeping the current selection.
 */
namespace ObbeNex.Controls
{
    using System.Collections.Generic;
    using Base;
    using Xamarin.Forms;

   

    /// <summary>
    /// Flexibler Baum
    /// </summary>
    public class CTreeView : MFListView<CTreeViewItem>
    {
        public CTreeViewItem m_Root;

        /// <summary>
        /// Conctructor
        /// </summary>
        public CTreeView(CTreeViewItem _Root)
        {
            this.m_Root = _Root;

            this.SeparatorVisibility = SeparatorVisibility.None;
            this.bShowAlternatingItemBKColor = false;

            this.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.VerticalOptions = LayoutOptions.FillAndExpand;
            
            ItemTemplate = CSimpleListEntry.CreateDataTemplate(LineBreakMode.NoWrap, null, null);
            // Row height is 1.2 times the default font size, truncated, e.g. a size of 15 gives
            // 18.
            this.RowHeight = (int)(1.2 * CCommon.DefaultCtrlFontSize);

            BuildItemArray();
        }


        /// <summary>
        /// Rebuilds the whole flat list from m_Root on every call; the constructor calls it once
        /// and Execute calls it after each action.
        /// </summary>
        public void BuildItemArray()
        {
            // Saved before the items are replaced, because replacing them resets the selection.
            object saveselected = this.SelectedItem; // Die Selection wird beim Aktualisieren der Items zurückgesetzt...
            List<CTreeViewItem> a = new List<CTreeViewItem>();
            this.m_Root.AddItems(a);

            this.SetGesamtArray(a, null);
            this.SelectedItem = saveselected;       // und deshalb wieder neu setzen ...
        }

        /// <summary>
        /// Rebuilds after every execution so that any change the item makes to the tree shows up.
        /// </summary>
        protected override void Execute(CTreeViewItem Item)
        {
            Item.Execute();
            BuildItemArray();
        }
    }
}
