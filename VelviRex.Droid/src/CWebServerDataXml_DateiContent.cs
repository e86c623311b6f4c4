/*
 * Describes the XML reply of the "DateiContent" command: UpdateRootComponents adds the Datei
 * element to the root after the base components, and Datei holds one Content string. After
 * loading, m_XmlDatei.m_XmlContent.Value holds the Base64 text that the element library job
 * decodes.
 */
using ObbeNex.Download;
using ObbeNex.XMLHelper;
using WebServerBase.WebServerDataXml;

namespace VelviRex.Droid
{
    /// <summary>
    /// Antwort auf "DateiContent": &lt;Datei&gt;&lt;Content&gt;Base64 der Datei&lt;/Content&gt;&lt;/Datei&gt;.
    /// </summary>
    public class CWebServerDataXml_DateiContent : CWebServerDataXml
    {
        public XmlElement_DateiContent m_XmlDatei = new XmlElement_DateiContent();

        public CWebServerDataXml_DateiContent(CDownloadTask _DownloadTask) : base(_DownloadTask)
        {
        }

        public override void UpdateRootComponents(XmlElementRoot Root, bool bSave, int Version)
        {
            base.UpdateRootComponents(Root, bSave, Version);
            Root.AddXmlElement(m_XmlDatei);
        }
    }

    public class XmlElement_DateiContent : XmlElementComplexData
    {
        /// <summary>
        /// The name "Content" must match the child element of the reply, or the value stays unread.
        /// </summary>
        public XmlElementDataValueString m_XmlContent = new XmlElementDataValueString("Content");

        public XmlElement_DateiContent() : base("Datei")
        {
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlContent);
        }
    }
}
