/*
 * Turns a list of values into one separator-delimited line and parses such a line back, with
 * caller-supplied delegates converting each item to and from a string. ConvertToString puts a
 * value in quote characters only when needed and escapes backslashes and quotes with a backslash.
 * ConvertFromString undoes this: it takes the character after any backslash literally and toggles
 * an in-quotes flag on each unescaped quote. Both methods read the public m_Separator and m_Quote
 * fields, so a round trip needs the same settings on both sides.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ObbeNex.Base
{
    public class CSVHelper
    {
        public char m_Separator = ',';
        public char m_Quote = '\"';
        /// <summary>
        /// The quote as a string, needed because StringBuilder.Replace is called with strings here.
        /// </summary>
        private string m_strQuote { get { return new String(m_Quote, 1); } }
        /// <summary>
        /// Replacement for each quote inside a quoted value: a backslash followed by the quote.
        /// </summary>
        private string m_WithBackspaceQuote { get { return "\\" + m_strQuote; } }

        public delegate string T_ConvertToStringFct<T>(T item);
        public string ConvertToString<T>(IList<T> Val, T_ConvertToStringFct<T> ConvFct)
        {
            StringBuilder sb = new StringBuilder();
            for(int N=0;N<Val.Count;N++)
            {
                if (N > 0)
                {
                    sb.Append(m_Separator);
                }
                T item = Val[N];
                string strVal = ConvFct(item);
                // Only values that contain the separator, quote or backslash get quoted; backslashes are
                // doubled first so the later quote escaping is not doubled again.
                if (strVal.IndexOfAny(new char[] { m_Separator,m_Quote,'\\'}) >= 0){
                    StringBuilder sb2 = new StringBuilder(strVal);
                    sb2.Replace("\\", "\\\\");
                    sb2.Replace(m_strQuote, m_WithBackspaceQuote);
                    // Example with the defaults: a,b is written as "a,b" and 5"x is written as
                    // "5\"x".
                    sb.Append(m_Quote);
                    sb.Append(sb2);
                    sb.Append(m_Quote);
                }
                else
                {
                    sb.Append(strVal);
                }
            }
            return sb.ToString();
        }

        public delegate bool T_ConvertFromStringFct<T>(string strVal, out T Val);
        public bool ConvertFromString<T>(string strVal, out IList<T> Val, T_ConvertFromStringFct<T> ConvFct)
        {
            StringBuilder sb = new StringBuilder();
            bool bInQuotes = false;
            // Val is assigned before any early return, so on failure it holds the items converted
            // up to that point.
            Val = new List<T>();
            for (int N=0; N<strVal.Length; N++)
            {
                char c = strVal[N];
                if (c=='\\')
                {
                    // A backslash as the last character has nothing to escape, so the whole parse
                    // fails.
                    if (N + 1 >= strVal.Length){
                        return false;
                    }
                    sb.Append(strVal[N + 1]);
                    N++;
                } else if (c == m_Separator && !bInQuotes)
                {
                    // Reached only outside quotes; a separator inside quotes falls through to the
                    // plain append below and stays part of the value.
                    if (!ConvFct(sb.ToString(),out T item))
                    {
                        return false;
                    }
                    Val.Add(item);
                    sb.Clear();
                }
                else if (c==m_Quote)
                {
                    // The quote characters themselves are never appended, so "a,b" yields a,b.
                    bInQuotes = !bInQuotes;
                }
                else
                {
                    sb.Append(c);
                }
            }
            // The last field is converted only when it is non-empty, so an empty input gives an
            // empty list and "a," gives a single item.
            if (sb.Length>0)
            {
                if (!ConvFct(sb.ToString(), out T item))
                {
                    return false;
                }
                Val.Add(item);
                sb.Clear();
            }
            return true;
        }
    }
}
