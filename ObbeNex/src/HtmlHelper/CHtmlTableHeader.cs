/*
 * Writes one th header cell for a CHtmlTableHelper table, with an optional WIDTH attribute and the
 * title as escaped plain text, through the table's writer.
 */
using ObbeNex.HtmlHelper;


namespace ObbeNex.HtmlHelper
{
    public class CHtmlTableHeader
    {
        private CHtmlTableHelper    m_Table;
        private string              m_Title;
        private string              m_strWidth;

        public CHtmlTableHeader(CHtmlTableHelper _Table, string _Title, string _Width = "" )
        {
            m_Table = _Table;
            m_Title = _Title;
            m_strWidth = _Width;
        }
        protected virtual string GetAttr()
        {
            if (!string.IsNullOrEmpty(m_strWidth))
            {
                // Width goes out unquoted, e.g. "30%" gives WIDTH=30%; an empty width gives no
                // attributes at all.
                return string.Format("WIDTH={0}", m_strWidth);
            }
            return "";
        }

        private void WriteHeaderContent()
        {
            m_Table.m_Writer.AddPlainText(m_Title);
        }

        internal void Write()
        {
            m_Table.m_Writer.WriteHtmlTag("th", GetAttr(), WriteHeaderContent);
        }
    }
}
