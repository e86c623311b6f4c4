/*
 * Exposes a permission set as the XML element "Zugang" by registering each of its access
 * information entries as a child element.
 */
using ObbeNex.XMLHelper;
using WebServerBase.Zugriffsrechte;

namespace WebServerBase.XMLElement
{
    /// <summary>
    /// Subclass whose only job is to reach the protected CZugangsrechtBase constructor so an
    /// instance can be created here.
    /// </summary>
    class CZugangsrechtBase_Xml : CZugangsrechtBase
    {
        public CZugangsrechtBase_Xml() : base()
        {
        }
    }


    public class XmlElement_Zugangsrecht : XmlElementComplexData
    {
        public CZugangsrechtBase m_Zugangsrecht = new CZugangsrechtBase_Xml();

        public XmlElement_Zugangsrecht() : base("Zugang")
        {
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            // Children are registered in the order of m_ZugangsInformationen.
            foreach (var Info in m_Zugangsrecht.m_ZugangsInformationen)
            {
                AddXmlElement(Info);
            }
        }
    }
}
