/*
 * Collects header cells and rows for one HTML table and writes them through a shared
 * CHtmlWriterHelper, which the header, row and cell objects reach through m_Writer. Callers add
 * headers and rows first and call Write last. Write emits the table tag, then a header row if any
 * headers exist, then every row in the order it was added.
 */
using System.Collections.Generic;
using System.Text;

namespace ObbeNex.HtmlHelper
{
    public class CHtmlTableHelper
    {
        public CHtmlWriterHelper     m_Writer;
        private int                 m_nCellSpacing;
        private int                 m_nCellPadding;
        /// <summary>
        /// Defaults are full width and border 1; spacing and padding stay at the int default of 0.
        /// </summary>
        private string              m_strWidth = "100%";
        private int                 m_nBorder = 1;
        List<CHtmlTableHeader>      m_Header = new List<CHtmlTableHeader>();
        List<CHtmlTableRow>         m_Rows = new List<CHtmlTableRow>();

        public CHtmlTableHelper( CHtmlWriterHelper _Writer )
        {
            m_Writer = _Writer;
        }
        public string GetValueAsString(double Val, string Einheit, string Format)
        {
            return m_Writer.GetValueAsString( Val, Einheit, Format);
        }
        private void WriteHeaderContent()
        {
            foreach (CHtmlTableHeader Header in m_Header)
            {
                Header.Write();
            }
        }
        private void WriteTableContent()
        {
            // With no headers added, the header row is skipped entirely instead of writing an
            // empty tr.
            if (m_Header.Count > 0)
            {
                m_Writer.WriteHtmlTag("tr", WriteHeaderContent);
            }

            foreach (CHtmlTableRow Row in m_Rows)
            {
                Row.Write();
            }
        }
        public void Write()
        {
            StringBuilder strAttr = new StringBuilder();
            if (!string.IsNullOrEmpty(m_strWidth))
            {
                // Width is quoted here, unlike the cell WIDTH attributes; with the defaults the
                // result is WIDTH="100%" BORDER="1" CELLSPACING="0" CELLPADDING="0".
                strAttr.AppendFormat("WIDTH=\"{0}\"", m_strWidth);
            }
            CHtmlWriterHelper.AddToAttr(strAttr, string.Format("BORDER=\"{0}\" CELLSPACING=\"{1}\" CELLPADDING=\"{2}\"",
                m_nBorder, m_nCellSpacing, m_nCellPadding));


            m_Writer.WriteHtmlTag("table", strAttr.ToString(), WriteTableContent);
        }

        public CHtmlTableRow AddRow()
        {
            CHtmlTableRow Row = new CHtmlTableRow(this);
            m_Rows.Add(Row);
            return Row;
        }
        public CHtmlTableHeader AddHeader(string Title, string _Width = "")
        {

            CHtmlTableHeader Header = new CHtmlTableHeader(this, Title, _Width);
            m_Header.Add(Header);
            return Header;
        }
    }
}
