/*
 * Download task that asks for a download link for a document with the fixed command "XamFileLink".
 * It creates its result object lazily, the same way the file-list task does.
 */
using WebServerBase.WebServerDataXml;

using ObbeNex.Download;


namespace WebServerBase.DownloadTask
{
	public class CDownloadTaskWebServer_GetDokumentDownloadLink : CDownloadTaskWebServer_XmlDoc
	{
		public CWebServerDataXml_GetDokumentDownloadLink m_Data;

		public string m_Dokument;

		protected override CWebServerDataXml GetData()
		{
			if(m_Data == null)
			{
				m_Data = new CWebServerDataXml_GetDokumentDownloadLink(this);
			}
			return m_Data;
		}

		protected override string GetCommand()
		{
			return "XamFileLink";
		}

		protected override void InitHttpPostData(CHttpPostDataEntityArray HttpPostDataEntityArray)
		{
			base.InitHttpPostData(HttpPostDataEntityArray);
            // When the document is null or empty, no "doc" field is sent and the request carries
            // only the base fields.
            if (!string.IsNullOrEmpty(m_Dokument))
            {
                HttpPostDataEntityArray.AddPostData("doc", m_Dokument);
            }
		}
	}
}
