/*
 * Download task for the "Zugangsrecht" command. GetData creates its data object on the first call
 * and returns the same one after that, so once LadeXmlDaten has run, the parsed rights can be read
 * from m_XmlZugangsrecht.
 */
using WebServerBase.WebServerDataXml;

namespace WebServerBase.DownloadTask
{
    /// <summary>
    /// Asks for the access rights of the logged-in user.
    /// </summary>
    public class CDownloadTaskWebServer_Zugangsrecht : CDownloadTaskWebServer_XmlDoc
    {
        public CWebServerDataXml_Zugangsrecht m_XmlZugangsrecht;

        protected override CWebServerDataXml GetData()
        {
            if (m_XmlZugangsrecht == null)
            {
                m_XmlZugangsrecht = new CWebServerDataXml_Zugangsrecht(this);
            }
            return m_XmlZugangsrecht;
        }

        protected override string GetCommand()
        {
            return "Zugangsrecht";
        }
    }
}
