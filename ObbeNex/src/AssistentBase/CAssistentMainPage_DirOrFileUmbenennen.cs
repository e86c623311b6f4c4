/*
 * Concrete rename assistant with its own title; once the base checks find no existing file or
 * directory with the new name, it renames the item.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public class CAssistentMainPage_DirOrFileUmbenennen : CAssistentMainPage_DirOrFileRenameBase
    {
        public CAssistentMainPage_DirOrFileUmbenennen(CDocument _Doc, CListViewItemFile _Item) : base(_Doc, _Item, "Umbennenen")
        {
        }

        protected override void DoOperationCanThrow(string NewName)
        {
            this.m_Item.Rename(NewName);
        }
    }
}
