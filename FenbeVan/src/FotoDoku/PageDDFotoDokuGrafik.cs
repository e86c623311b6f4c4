/*
 * Edits an item's image and keeps a working copy of its caption in m_CurrentText, which the
 * caption editor page changes. The toolbar gets a text button ahead of the base entries.
 */
using ObbeNex.Base;
using ObbeNex.AlmeNo;
using ObbeNex.Pages;
using System.Collections.Generic;

namespace FenbeVan.FotoDoku
{
    public class PageDDFotoDokuGrafik : PageBearbeiteGrafikFromBase64OrFile
    {
        public string m_CurrentText;

        private CDDFotoFokuView m_Parent;
        private XmlElement_ReSyncVonPC_FotoDoku_SingleItem m_Item;

        public PageDDFotoDokuGrafik(CDDFotoFokuView _Parent, XmlElement_ReSyncVonPC_FotoDoku_SingleItem _Item) : base(_Item.m_ImageBase64)
        {
            m_Item = _Item;
            m_Parent = _Parent;
            m_CurrentText = m_Item.m_XmlSingleText.Value;
        }

        void OnEditText()
        {
            StartNewPage(new PageDDFotoDokuTextEditor_EditImageText(this, m_CurrentText), true);
        }

        protected override void AddBearbeitenShortcutMenueEintraege()
        {
           AddShortcutImageButton("Text.png", OnEditText);
           base.AddBearbeitenShortcutMenueEintraege();
        }

        /// <summary>
        /// Writes the caption and the new image into the item together, only at this point, then
        /// has the owning view refresh and scroll to the item.
        /// </summary>
        protected override void OnNewData(string strBase64, string Filename, List<CDrawingObjectPath> completedPaths)
        {
            m_Item.m_XmlFotoDirektBase64.Value = strBase64;
            m_Item.m_XmlSingleText.Value = m_CurrentText;
            m_Parent.OnChanged(m_Item);
        }
    }
}
