/*
 * Serves HTML text loaded from a resource stream, adapted to the device before display. Read
 * stores the whole stream in _Text, and GetText later returns it, or an error page when the load
 * failed. GetText then inserts a dark-mode style block after the head tag and, on iOS only, a
 * viewport meta tag after the html tag. Both insertions go through GetTagEndeIndex and
 * InsertTextAfterTag, which leave the text unchanged when the tag isn't found.
 */
using ObbeNex.Base;
using System.IO;
using Xamarin.Forms;

namespace ObbeNex.DocView
{
    public abstract class CBaseResourceStringReader : CBaseResourceStreamReader
	{
        protected string _Text;
        #region Netscape, WebBrowser
        /// <summary>
        /// Returns the index just past the '&gt;' that closes the first tag whose name starts with
        /// strTagName, compared without case, or -1. Only the first strTagName.Length characters
        /// after '&lt;' are compared. The loop stops strTagName.Length + 2 characters before the
        /// end so the Substring stays in range. Example: "&lt;head&gt;x&lt;/head&gt;" with "head"
        /// matches at i = 0 and returns 6 at the '&gt;'.
        /// </summary>
        private static int GetTagEndeIndex(string Text, string strTagName)
        {
            bool bInTagName = false;
            bool bMatchingTag = false;
            for (int i = 0; i < Text.Length - strTagName.Length - 2; i++)
            {
                if (Text[i] == '<')
                {
                    bInTagName = true;
                    if (CCompare.CompareNoCase(Text.Substring(i + 1, strTagName.Length), strTagName) == 0) bMatchingTag = true;
                }
                else if (bInTagName && Text[i] == '>')
                {
                    bInTagName = false;
                    if (bMatchingTag) return i + 1;
                }
            }
            return -1;
        }
        public static string GetViewportMetaTag()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                return "<meta name =\"viewport\" content=\"width = device-width, initial-scale = 1\">";
            }
            return "";
        }


        public static string GetStyleColorSchemaForDarkMode()
        {
            return "<style> body { background-color: black; color: white; } </style>\n";
        }
        private static string InsertTextAfterTag(string Text, string Tag, string InsertText)
        {
            int iIdxTag = GetTagEndeIndex(Text, Tag);
            if (iIdxTag < 0)
            {
                return Text;
            }
            else
            {
                // Splits at the tag's end so InsertText lands directly after the '>'.
                System.Text.StringBuilder bldr = new System.Text.StringBuilder(Text.Left(iIdxTag));
                bldr.Append(InsertText);
                bldr.Append(Text.Substring(iIdxTag));
                return bldr.ToString();
            }
        }

        private static string InsertColorSchemaForDarkMode(string Text)
        {
            return InsertTextAfterTag(Text, "head", GetStyleColorSchemaForDarkMode());
        }
        #endregion Netscape,WebBrowser

        public string GetText(CSuccessResult LadenResult)
        {
            string strText;
			if (CSuccessResult.Success(LadenResult))
			{
				strText = _Text;
			}
			else
			{
				// The error page has its own head tag, so the dark-mode style can still be
				// inserted into it.
				strText = "<html><head></head><body><h1>Fehler beim Laden</h1>" + CSuccessResult.GetFehlermeldung(LadenResult) + "</body></html>";
			}
            if (Controls.CBackgroundForegroundDesignModeItem.IstDarkmode())
            {
                strText = InsertColorSchemaForDarkMode(strText);
            }
            string strViewport = GetViewportMetaTag();
            if(!string.IsNullOrEmpty(strViewport))
			{
                strText = InsertTextAfterTag(strText, "html", strViewport);
			}
			return strText;
        }

        protected override CSuccessResult Read(Stream stream)
        {
            StreamReader rdr = new StreamReader(stream);
            _Text = rdr.ReadToEnd();
            
            return CSuccessResult.OK();
        }
    }
}
