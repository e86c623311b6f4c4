/*
 * One td cell of a CHtmlTableHelper table, whose content comes either from a callback or from a
 * fixed text string. Write emits the tag through the table's writer, with attributes for width
 * and, when it differs from the default, for text colour.
 */
using ObbeNex.HtmlHelper;
using System.Text;
using Xamarin.Forms;

namespace ObbeNex.HtmlHelper
{
    public class CHtmlTableCol
    {
        internal CHtmlTableHelper                   m_Table;
        CHtmlWriterHelper.T_AddContentFct     m_AddContent;
        internal string                             m_Content;
        internal string                             m_strWidth;
        internal Xamarin.Forms.Color                   m_TxtColor = CHtmlWriterHelper.m_DefaultTxtColor;

        public CHtmlTableCol(CHtmlTableHelper _Table, CHtmlWriterHelper.T_AddContentFct _AddContent, string _Width = "")
        {
            m_Table = _Table;
            m_AddContent = _AddContent;
            m_strWidth = _Width;
        }

        public CHtmlTableCol(CHtmlTableHelper _Table, string _Content, string _Width = "")
        {
            m_Table = _Table;
            m_Content = _Content;
            m_strWidth = _Width;
        }

        protected virtual string GetAttr()
        {
            StringBuilder strAttr = new StringBuilder();

            if (!string.IsNullOrEmpty(m_strWidth))
            {
                // Width is written unquoted and comes first, so it needs no separator; the colour
                // style is then appended with AddToAttr.
                strAttr.AppendFormat("WIDTH={0}", m_strWidth);
            }
            if (m_TxtColor != CHtmlWriterHelper.m_DefaultTxtColor)
            { 
                CHtmlWriterHelper.AddToAttr(strAttr, CHtmlWriterHelper.GetClrAsHtmlStyle(m_TxtColor));
            }

            return strAttr.ToString();
        }

        internal virtual void WriteColContent()
        {
            // When a callback is set, it writes the whole content and the text is ignored.
            if (m_AddContent != null)
            {
                m_AddContent();
                return;
            }
            if (string.IsNullOrEmpty(m_Content))
            {
                // Empty text still writes a non-breaking space entity, so the cell is not left
                // empty.
                m_Table.m_Writer.WriteString( "&nbsp");
                return;
            }

            // Text goes through AddPlainText, which escapes HTML characters and turns line breaks
            // into br tags.
            m_Table.m_Writer.AddPlainText(m_Content);
        }

        internal void Write()
        { 
            m_Table.m_Writer.WriteHtmlTag("td", GetAttr(), WriteColContent);
        }
    }
}
