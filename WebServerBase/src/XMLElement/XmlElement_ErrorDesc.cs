/*
 * Error block "Fehler" with a single "Desc" text; m_Descr reads and writes that value directly.
 */
namespace WebServerBase.XMLElement
{
    using ObbeNex.XMLHelper;

    public class XmlElement_ErrorDesc : XmlElementComplexData
    {
        /// <summary>
        /// A non-empty value here makes CWebServerDataXml.CheckData fail with this text.
        /// </summary>
        public string m_Descr { get { return m_XmlDescr.Value; } set { m_XmlDescr.Value = value; } }
        XmlElementDataValueString m_XmlDescr = new XmlElementDataValueString("Desc");

        public XmlElement_ErrorDesc() : base("Fehler")
        {
        }


        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlDescr);
        }
    }
}
