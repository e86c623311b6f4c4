/*
 * Download task that sends a command and a file name, plus optional fields from an update object.
 * It works like the file-content task but has no attachment flag. GetData returns m_Data exactly
 * as it was assigned from outside; nothing in the class creates it.
 */
using WebServerBase.Datenaktualisierung;

using WebServerBase.WebServerDataXml;

using ObbeNex.Download;

namespace WebServerBase.DownloadTask
{
    public class CDownloadTaskWebServer_SendeDateiContent : CDownloadTaskWebServer_XmlDoc
    {
        protected string m_Command;

        public string m_FName;

        public CWebServerDataXml m_Data;

        private CDatenaktualisierung_SendeEineDateiContent m_Datenaktualisierung;

        public CDownloadTaskWebServer_SendeDateiContent() : this("", "", null)
        {
        }

        public CDownloadTaskWebServer_SendeDateiContent(string _Command, string _FName, CDatenaktualisierung_SendeEineDateiContent _Datenaktualisierung)
        {
            m_Command = _Command;
            m_FName = _FName;
            // Unlike the file-content task, no flag is copied from the update object.
            m_Datenaktualisierung = _Datenaktualisierung;
        }

        /// <summary>
        /// Returns null until a caller sets the public m_Data field.
        /// </summary>
        protected override CWebServerDataXml GetData()
        {
            return m_Data;
        }

        protected override string GetCommand()
        {
            return m_Command;
        }

        protected override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            base.InitHttpPostData(HttpPostDataEntityArray);
            // fname is always sent, even as an empty string, which is what the default constructor
            // gives it.
            HttpPostDataEntityArray.AddPostData("fname", m_FName);
            if (m_Datenaktualisierung != null)
            {
                m_Datenaktualisierung.InitHttpPostData(HttpPostDataEntityArray);
            }
        }
    }
}
