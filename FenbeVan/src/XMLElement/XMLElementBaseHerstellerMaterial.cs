using ObbeNex.XMLHelper;

namespace FenbeVan.XMLElement
{
    /// <summary>
    /// One material of a manufacturer element library: name, group folder, optional parent entry
    /// in the tree and whether it is an auxiliary element that is not offered for selection.
    /// </summary>
    public class XMLElementBaseHerstellerMaterial : XmlElementComplexData
    {
        public XmlElementDataValueString m_XmlName = new XmlElementDataValueString("N");
        public XmlElementDataValueString m_XmlGruppe = new XmlElementDataValueString("G");
        public XmlElementDataValueString m_XmlZusatzTreeParentName = new XmlElementDataValueString("TP");
        public XmlElementDataValueBoolean m_XmlHilfsElem = new XmlElementDataValueBoolean("HE");

        public XMLElementBaseHerstellerMaterial()
            : base("M") { }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlName);
            AddXmlElement(m_XmlGruppe);
            AddXmlElement(m_XmlZusatzTreeParentName);
            AddXmlElement(m_XmlHilfsElem);
        }
    }

    public class XMLElementBaseHerstellerMaterialArray : XmlElementValueList_ComplexData<XMLElementBaseHerstellerMaterial>
    {
        public XMLElementBaseHerstellerMaterialArray(string _Name) : base(_Name, "M") { }
    }
}
