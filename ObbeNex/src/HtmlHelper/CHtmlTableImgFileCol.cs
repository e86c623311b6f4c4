/*
 * A table cell that shows an image file wrapped in a link to the same file. The file name is kept
 * as the base cell's content and used both as the img src and as the anchor href.
 */
using ObbeNex.HtmlHelper;
using System.Text;

namespace ObbeNex.HtmlHelper
{
    public class CHtmlTableImgFileCol : CHtmlTableCol
    {
        private string m_strImgWidth;
        /// <summary>
        /// The width passed in is kept for the img tag; the base cell gets an empty width, so the
        /// td itself has no WIDTH attribute.
        /// </summary>
        public CHtmlTableImgFileCol(CHtmlTableHelper _Table, string _File, string _Width = "") : base(_Table, _File, "")
        {
            m_strImgWidth = _Width;
        }

        private string GetImgAttr()
        {
            StringBuilder strAttr = new StringBuilder();
            if (!string.IsNullOrEmpty(m_strImgWidth))
            {
                CHtmlWriterHelper.AddToAttr(strAttr, string.Format("width=\"{0}\"", m_strImgWidth));
            }
            CHtmlWriterHelper.AddToAttr(strAttr, string.Format("src=\"{0}\"", m_Content));
            return strAttr.ToString();
        }
        private string GetAnkerAttrFromFile(string Filename)
        {
            StringBuilder strAttr = new StringBuilder();
            CHtmlWriterHelper.AddToAttr(strAttr, string.Format("href=\"{0}\"", Filename));
            CHtmlWriterHelper.AddToAttr( strAttr, "target=blank"); // damit es in einem neuen Tab aufgeht

            return strAttr.ToString();
        }
        private string GetAnkerAttr()
        {
            return GetAnkerAttrFromFile(m_Content);
        }
        /// <summary>
        /// Replaces the base text output with an anchor tag whose content callback writes the
        /// image, so this cell never reaches the non-breaking-space or plain text branches.
        /// </summary>
        internal override void WriteColContent()
        {
            m_Table.m_Writer.WriteHtmlTag("a", this.GetAnkerAttr(), WriteImgContent);
        }

        internal virtual void WriteImgContent()
        {
            // The empty plain text produces an img element followed directly by its closing tag.
            m_Table.m_Writer.WriteHtmlTag("img", GetImgAttr(), "");
        }
    }
}
