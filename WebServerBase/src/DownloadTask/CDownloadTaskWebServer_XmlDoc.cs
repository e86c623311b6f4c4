using ObbeNex.Base;
using WebServerBase.WebServerDataXml;

namespace WebServerBase.DownloadTask
{
    /// <summary>
    /// Request whose reply is an MFResult XML document, read into the data object of GetData.
    /// </summary>
    public abstract class CDownloadTaskWebServer_XmlDoc : CDownloadTaskWebServer
    {
        protected abstract CWebServerDataXml GetData();

        /// <summary>
        /// Parses the downloaded temp file, then checks the reply's error fields.
        /// </summary>
        public CSuccessResult LadeXmlDaten()
        {
            var Data = GetData();
            if (Data == null)
            {
                return CSuccessResult.Fehler("Keine Datenstruktur für die Antwort von '" + GetCommand() + "'");
            }
            var Result = Data.OnOpenDocumentNow("");
            if (!CSuccessResult.Success(Result))
            {
                return Result;
            }
            return Data.CheckData();
        }
    }
}
