using ObbeNex.XMLHelper;

namespace FenbeVan.XMLElement
{
    /// <summary>
    /// Content of a manufacturer element library (.XELEM): the materials offered for points, lines
    /// and areas. An auxiliary library (m_XmlHilfsBibliothek) is loaded but not offered.
    /// </summary>
    public class XMLElementHerstellerItem : XmlElementComplexData
    {
        public XmlElementDataValueBoolean m_XmlHilfsBibliothek = new XmlElementDataValueBoolean("HB");
        public XMLElementBaseHerstellerMaterialArray m_PunktArray = new XMLElementBaseHerstellerMaterialArray("PUNKTE");
        public XMLElementBaseHerstellerMaterialArray m_LinienArray = new XMLElementBaseHerstellerMaterialArray("LINIEN");
        public XMLElementBaseHerstellerMaterialArray m_FlaechenArray = new XMLElementBaseHerstellerMaterialArray("FLAECHEN");

        public XMLElementHerstellerItem()
            : base("HERSTELLER") { }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlHilfsBibliothek);
            AddXmlElement(m_PunktArray);
            AddXmlElement(m_LinienArray);
            AddXmlElement(m_FlaechenArray);
        }
    }
}
