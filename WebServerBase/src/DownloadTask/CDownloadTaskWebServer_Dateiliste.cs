/*
 * Download task for a file list. It sends a configurable command plus optional fields from an
 * update object, and creates its result object, a file-list XML data object, the first time it is
 * asked for it.
 */
using WebServerBase.Datenaktualisierung;

using WebServerBase.WebServerDataXml;
using ObbeNex.Download;

namespace WebServerBase.DownloadTask
{
    public class CDownloadTaskWebServer_Dateiliste : CDownloadTaskWebServer_XmlDoc
    {
        public CWebServerDataXml_Dateiliste m_XmlDateiliste;
        private CDatenaktualisierung_Dateiliste m_Datenaktualisierung;
        private string m_Command;

        public CDownloadTaskWebServer_Dateiliste() : this("", null)
        {
        }

        public CDownloadTaskWebServer_Dateiliste(string _Command, CDatenaktualisierung_Dateiliste _Datenaktualisierung)
        {
            m_Command = _Command;
            m_Datenaktualisierung = _Datenaktualisierung;
        }

        /// <summary>
        /// The data object is created lazily on the first call and receives this task. Later calls
        /// return the same instance.
        /// </summary>
        protected override CWebServerDataXml GetData()
        {
            if(m_XmlDateiliste == null)
            {
                m_XmlDateiliste = new CWebServerDataXml_Dateiliste(this);
            }
            return m_XmlDateiliste;
        }

        protected override string GetCommand()
        {
            return  m_Command;
        }

        protected override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
        {
            base.InitHttpPostData(HttpPostDataEntityArray);

            // The default constructor passes null here, so in that case only the base fields cmd,
            // user, pwd and version are posted.
            if (m_Datenaktualisierung != null)
            {
                m_Datenaktualisierung.InitHttpPostData(HttpPostDataEntityArray);
            }
        }
    }
}
