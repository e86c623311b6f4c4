using System;
using ObbeNex.Download;
using WebServerBase.WebServerDataXml;

namespace WebServerBase.DownloadTask
{
    /// <summary>
    /// Asks for the server date; used as the connection test, so it gives up after a short time.
    /// </summary>
    public class CDownloadTaskWebServer_ServerDatum : CDownloadTaskWebServer_XmlDoc
    {
        public CWebServerDataXml_ServerDatum m_XmlServerDatum;

        protected override CWebServerDataXml GetData()
        {
            if (m_XmlServerDatum == null)
            {
                m_XmlServerDatum = new CWebServerDataXml_ServerDatum(this);
            }
            return m_XmlServerDatum;
        }

        protected override string GetCommand()
        {
            return "ServerDatum";
        }

        protected override TimeSpan GetDefaultHttpClientTimeout()
        {
            return CDownloadImmediate.HttpClientTimeoutVerbidnungstest;
        }
    }
}
