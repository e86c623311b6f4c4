/*
 * Builds an HTML document as a sequence of strings sent to a CHtmlWriterBase sink.
 * CHtmlWriterHelper writes nested tags through callbacks: WriteHtmlTag opens a tag, runs the
 * callback for its content one indentation level deeper, then closes the tag, and the table, row
 * and cell helpers all write through these methods. WriteHtml produces the doctype and an html
 * element holding a head, with an optional title and CSS, and a body whose content a derived class
 * supplies through WriteBody. Text passes through AddPlainText, which escapes special and German
 * characters and converts line breaks to br tags.
 */
using System.Text;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;

namespace ObbeNex.HtmlHelper
{
    public abstract class CHtmlWriterBase
    {
        public abstract void WriteString(string Str);
    };

    public abstract class CHtmlWriterHelper
    {
        /// <summary>
        /// Marker format string: passing it to GetValueAsString renders the value as hours and
        /// minutes instead of going through string.Format.
        /// </summary>
        public static readonly string m_strDoubleFormatZeitdauer = "<Zeitdauer>";
        /// <summary>
        /// Current nesting depth, raised while a tag's content callback runs and used for
        /// indentation.
        /// </summary>
        int      m_nHtmlTagEbene;
        private CHtmlWriterBase m_Writer;
        public string m_Title = "";

        public static readonly Color m_DefaultTxtColor = ObbeNex.Base.MFColors.m_ColorForeground;

        public CHtmlWriterHelper(CHtmlWriterBase _Writer)
        {
            m_Writer = _Writer;
        }

        public string GetValueAsString(double Val, string Einheit, string Format)
        {
            if (Format.Equals(m_strDoubleFormatZeitdauer))
            {
                // With this format the value is in hours, so the unit must be empty or "h".
                CObject.ASSERT(string.IsNullOrEmpty(Einheit) || Einheit.Equals("h"));
                T_ZeitSpanne Spanne = new T_ZeitSpanne();
                // Converts hours to whole seconds, rounding half up for positive values; e.g. 1.5
                // h gives 5400 seconds before the span rounds to whole minutes.
                Spanne.Sekunden = (int) (0.5 + (Val*3600));
                Spanne.RundeSekundenAufGanzeMinuten();
                return string.Format("{0}h {1:00}m", Spanne.Stunden, Spanne.Minuten);
            }
            else
            { 
                // Format is used as a composite format string with the value as argument 0, e.g.
                // "{0:0.0}" and 3.14159 give "3.1"; a non-empty unit follows after one space.
                string strValue = string.Format(Format, Val);
                if (!string.IsNullOrEmpty( Einheit))
                { 
                    strValue = strValue + " " + Einheit;
                }
                return strValue;
            }
        }
        public static void AddToAttr(StringBuilder strAttr, string strAdd)
        {
            // Fragments are trimmed, empty ones are dropped, and a single space separates them;
            // e.g. adding "a=1" then " b=2 " gives "a=1 b=2".
            strAdd = strAdd.Trim();

            if ( string.IsNullOrEmpty(strAdd))
            {
                return;
            }

            if (strAttr.Length > 0)
            {
                strAttr.Append(" ");
            }
            strAttr.Append(strAdd);
        }
        protected abstract void WriteBody();

        public void WriteString(string Str)
        {
            m_Writer.WriteString( Str);
        }

        public void AddBR(int nCount=1)
        {
            for (int i=0; i < nCount; i++)
            { 
                WriteString("<BR>\n");
            }
        }

        /// <summary>
        /// Embeds the image as a data URI holding the Base64 text, so no separate file is needed; a
        /// given width becomes an inline style.
        /// </summary>
        public void AddPict(string strWidth, string strJPEGBase64)
        {
            StringBuilder strAttrBuffer = new StringBuilder();
            if (!string.IsNullOrEmpty(strWidth))
            {
                strAttrBuffer.AppendFormat("style=\"Width: {0};\"", strWidth);
            }
            strAttrBuffer.Append("src=\"data:image/jpg;base64,");
            strAttrBuffer.Append(strJPEGBase64);
            strAttrBuffer.Append("\"");

            WriteHtmlTag("img", strAttrBuffer.ToString(), "");
        }

        public void WriteHtmlTag(string TagName, string PlainText)
        {
            WriteHtmlTag(TagName, "", PlainText);
        }
        public void WriteHtmlTag(string TagName, string TagAttribute, string PlainText)
        {
            // Plain text content is wrapped in a callback so it gets the same nesting and escaping
            // as the callback overload.
            WriteHtmlTag(TagName, TagAttribute, () =>
            {
                AddPlainText(PlainText);
            });
        }

        /// <summary>
        /// Maps the quote, ampersand and angle brackets, plus the section sign, the German umlauts
        /// and ß, to named entities; any other character is copied unchanged.
        /// </summary>
        public static void TranslateToHtml(StringBuilder sb, char ch)
        {
            switch (ch)
            {
                case '"': sb.Append("&quot;"); break;
                case '&': sb.Append("&amp;"); break;
                case '<': sb.Append("&lt;"); break;
                case '>': sb.Append("&gt;"); break;
                case '§': sb.Append("&sect;"); break;
                case 'ä': sb.Append("&auml;"); break;
                case 'Ä': sb.Append("&Auml;"); break;
                case 'ö': sb.Append("&ouml;"); break;
                case 'Ö': sb.Append("&Ouml;"); break;
                case 'ü': sb.Append("&uuml;"); break;
                case 'Ü': sb.Append("&Uuml;"); break;
                case 'ß': sb.Append("&szlig;"); break;

                default: sb.Append(ch); break;
            }
        }
        /// <summary>
        /// Escapes character by character, e.g. "a&lt;b &amp; ä" becomes "a&amp;lt;b &amp;amp;
        /// &amp;auml;".
        /// </summary>
        public static string TranslateToHtml(string Text)
        {
            StringBuilder sb = new StringBuilder();
            string S = Text;

            for (int i = 0; i < S.Length; i++)
            {
                char ch = S[i];
                TranslateToHtml(sb, ch);
            }
            return sb.ToString();
        }
        public void AddPlainText(string _PlainText)
        {
           StringBuilder SbPlainText = new StringBuilder(_PlainText);
           // Line endings are normalised through CCommon.SetNewLineText with "\n" before
           // splitting, so each piece is one line; e.g. "a\nb" writes "a<br>\nb". A null text
           // gives an empty builder and writes only an empty string.
           CCommon.SetNewLineText(SbPlainText, "\n");
            string[] TeilePlainText = SbPlainText.ToString().Split('\n');

            for (int i=0; i< TeilePlainText.Length; i++)
            {
                if (i > 0)
                {
                    WriteString("<br>\n");
                }

                WriteString(TranslateToHtml(TeilePlainText[i]));
            }
        }
        public static string GetClrAsHtmlStyle(Color clrText)
        {
            return string.Format("style=\"color: #{0};\"", CCommon.GetColorAsHexString(clrText));
        }

        public void AddPlainClrText(string PlainText, Color clrText)
        {
            // Only a colour different from the default gets a span with a style; text in the
            // default colour is written bare.
            if (!clrText.Equals(m_DefaultTxtColor))
            { 
                WriteHtmlTag("span", GetClrAsHtmlStyle(clrText), PlainText); 
            }
            else
            {
                AddPlainText(PlainText);
            }
        }
        public delegate void T_AddContentFct();
        public void WriteHtmlTag(string TagName, CHtmlWriterHelper.T_AddContentFct AddContent)
        {
            WriteHtmlTag(TagName, "", AddContent);
        }
        public void WriteHtmlTag(string TagName, string TagAttribute, CHtmlWriterHelper.T_AddContentFct AddContent)
        {
            // Indentation of two spaces per level goes before the opening tag only. Content and
            // closing tag follow directly, and only the closing tag ends with a newline.
            if (m_nHtmlTagEbene > 0)
            {
                WriteString(new string(' ', 2 * m_nHtmlTagEbene));
            }

            WriteString("<");
            WriteString(TagName);
            if ( !string.IsNullOrEmpty(TagAttribute))
            {
                WriteString(" ");
                WriteString(TagAttribute);
            }
            WriteString(">");


            // Depth rises only while the callback runs, so tags written inside it are indented one
            // level further.
            m_nHtmlTagEbene++;
            AddContent();
            m_nHtmlTagEbene--;
            
            WriteString("</");
            WriteString(TagName);
            WriteString(">\n");
        }

        private void WriteDocType()
        {
            // https://www.w3schools.com/tags/tag_doctype.asp

            WriteString(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"" ""http://www.w3.org/TR/html4/loose.dtd"">" + "\n");
        }
        private void WriteCSSStyle()
        {
            WriteString("body{ font-family: Sans-Serif; ");
            // Dark mode adds a black background and white text to the body rule.
            if ( CBackgroundForegroundDesignModeItem.IstDarkmode())
            {
                WriteString("background-color: black; color: white; ");
            }
            WriteString("}\n");

            WriteString("h1 { font-size: 120%; font-weight: bold;}\n");
            WriteString("h2 { font-size: 100%; font-weight: bold;}\n");
            WriteString("div.div_bold { font-weight: bold;}\n");
        }
        private void WriteHead()
        {
            // The title element is written only for a non-empty m_Title.
            if (!string.IsNullOrEmpty(m_Title))
            {
                WriteHtmlTag("title", m_Title);
            }
            // https://www.w3schools.com/TAGS/att_style_type.asp
            // https://www.w3schools.com/css/css_reference.asp
            WriteHtmlTag("style", "type=\"text/css\"", WriteCSSStyle);
        }
        private void WriteMainContent()
        {
            WriteHtmlTag("head", WriteHead);
            WriteHtmlTag("body", WriteBody);
        }
        /// <summary>
        /// Entry point: the doctype has to precede the html element, which nests head before body.
        /// </summary>
        public void WriteHtml()
        {
            WriteDocType();
            WriteHtmlTag("html", WriteMainContent);
        }
    }
}
