/*
 * One tr row of a CHtmlTableHelper table, holding its cells in the order they are added. Every
 * AddCol variant creates a cell bound to the same table, copies the row's text colour into it and
 * appends it. Write then emits the row tag and each cell in turn.
 */
using ObbeNex.Base;
using ObbeNex.HtmlHelper;
using System.Collections.Generic;
using System.Text;

namespace ObbeNex.HtmlHelper
{
    public class CHtmlTableRow
    {
        CHtmlTableHelper        m_Table;
        Xamarin.Forms.Color     m_TxtColor = ObbeNex.Base.MFColors.m_ColorForeground;
        List<CHtmlTableCol>     m_ColArray = new List<CHtmlTableCol>();
        public CHtmlTableRow( CHtmlTableHelper _Table)
        {
            m_Table = _Table;
        }

        private void WriteRowContent()
        { 
            foreach (CHtmlTableCol col in m_ColArray)
            {
                col.Write();
            }
        }

        protected virtual string GetAttr()
        {
            // Returns an empty string, which WriteHtmlTag treats as having no attributes.
            StringBuilder strAttr = new StringBuilder();

            return strAttr.ToString();
        }

        internal void Write()
        { 
            m_Table.m_Writer.WriteHtmlTag("tr", GetAttr(), WriteRowContent);
        }

        public CHtmlTableCol AddCol(CHtmlWriterHelper.T_AddContentFct _AddContent, string _Width = "")
        {
            CHtmlTableCol Col = new CHtmlTableCol(m_Table, _AddContent, _Width);
            // Each cell takes the row's text colour, which decides whether the cell writes a
            // colour style.
            Col.m_TxtColor = m_TxtColor;
            m_ColArray.Add(Col);
            return Col;
        }
        public CHtmlTableCol AddCol(string _Content, string _Width = "")
        {
            CHtmlTableCol Col = new CHtmlTableCol(m_Table, _Content, _Width);
            Col.m_TxtColor = m_TxtColor;
            m_ColArray.Add(Col);
            return Col;
        }
        public CHtmlTableImgFileCol AddImgFileCol(string _File, string _Width = "")
        {
            var Col = new CHtmlTableImgFileCol(m_Table, _File, _Width);
            Col.m_TxtColor = m_TxtColor;
            m_ColArray.Add(Col);
            return Col;
        }
        string GetValueAsString(double Val, string Einheit, string Format)
        {
            return m_Table.GetValueAsString( Val, Einheit, Format);
        }
        /// <summary>
        /// Formats the number through the table's writer and adds it as a text cell. For example,
        /// Val 2.5, Einheit "kg" and the default "{0}" give "2.5 kg", with the current culture's
        /// decimal separator.
        /// </summary>
        public CHtmlTableCol AddCol(double Val, string Einheit, string Format= "{0}", string _Width = "")
        {
            var StrValue = GetValueAsString(Val, Einheit, Format);
            return AddCol( StrValue, _Width);
        }
    }
}
