/*
 * Download task that sends a command together with a file name and a document-attachment flag. It
 * can also forward extra POST fields from an optional update object. The result object is not
 * created here; GetData hands back whatever m_Data holds.
 */
using WebServerBase.Datenaktualisierung;

using WebServerBase.WebServerDataXml;

using ObbeNex.Download;

namespace WebServerBase.DownloadTask
{
    public class CDownloadTaskWebServer_DateiContent : CDownloadTaskWebServer_XmlDoc
    {
        protected string m_Command;

        public string m_FName;

        public CWebServerDataXml	m_Data;

        private CDatenaktualisierung_DateiContent	m_Datenaktualisierung;

        public bool m_bFromDokumentenAnhang;

        /// <summary>
        /// With no update object, m_bFromDokumentenAnhang keeps its default of false.
        /// </summary>
        public CDownloadTaskWebServer_DateiContent() : this("", "", null)
        {
        }

        public CDownloadTaskWebServer_DateiContent(string _Command, string _FName, CDatenaktualisierung_DateiContent _Datenaktualisierung)
        {
            m_Command = _Command;
            m_FName = _FName;
            m_Data = null;
            // The attachment flag is read from the update object once, during construction.
            if (_Datenaktualisierung != null)
            {
                m_bFromDokumentenAnhang = _Datenaktualisierung.m_bFromDokumentenAnhang;
            }

            m_Datenaktualisierung = _Datenaktualisierung;
        }

        /// <summary>
        /// The constructor sets m_Data to null and nothing here creates it, so it stays null unless
        /// someone assigns it from outside.
        /// </summary>
        protected override CWebServerDataXml GetData()
        {
            return m_Data;
        }

        protected override string GetCommand()
        {
            return m_Command;
        }

        /// <summary>
        /// The resulting field order is the base fields (cmd, user, pwd, version), then fname, then
        /// DokAnhang, then any fields from the update object.
        /// </summary>
        protected override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            base.InitHttpPostData(HttpPostDataEntityArray);
            HttpPostDataEntityArray.AddPostData("fname", m_FName);
            HttpPostDataEntityArray.AddPostData("DokAnhang", m_bFromDokumentenAnhang);
            if (m_Datenaktualisierung != null)
            {
                m_Datenaktualisierung.InitHttpPostData(HttpPostDataEntityArray);
            }
        }
    }
}
