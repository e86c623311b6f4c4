/*
 * Describes a file list as XML: the top-level list "Dateiliste" holds items, and each item has a
 * name, a directory flag, a size, a timestamp and a nested list of items of the same type.
 * Directory trees can therefore nest to any depth. An item also supports timestamp comparisons and
 * matching by a search term.
 */
namespace WebServerBase.XMLElement
{
    using ObbeNex.Base;
    using ObbeNex.XMLHelper;
    using System;

    public class XmlElement_Dateiliste : XmlElementValueList_ComplexData<XmlElement_Dateiliste_Item>
    {
        public XmlElement_Dateiliste() : base("Dateiliste", "")
        {
        }
    }


    /// <summary>
    /// List used inside an item for sub-entries, so the item element type repeats recursively.
    /// </summary>
    public class XmlElement_SubDirListe : XmlElementValueList_ComplexData<XmlElement_Dateiliste_Item>
    {
        public XmlElement_SubDirListe() : base("Item", "")
        {
        }

        /// <summary>
        /// Returns null instead of a list element name.
        /// </summary>
        protected override string GetListElemName()
        {
            return null;
        }
    }


    public class XmlElement_Dateiliste_Item : XmlElementComplexData, IMatchSuchbegriff
    {
        /// <summary>
        /// Not registered in UpdateComponentsForLoadOrSave, so it is neither read from nor written
        /// to the XML.
        /// </summary>
        public bool m_bFileExistsLocal;

        public string m_DisplayName => m_XmlFName.Value;

        public XmlElementDataValueString m_XmlFName = new XmlElementDataValueString("FName");
        public XmlElementDataValueBoolean m_XmlIsDirectory = new XmlElementDataValueBoolean("Dir", false);
        public XmlElementDataValueInteger m_XmlGroesse = new XmlElementDataValueInteger("Groesse", 0);
        public XmlElementDataValueZeitstempel m_XmlZeitstempel = new XmlElementDataValueZeitstempel("Zeit");


        /// <summary>
        /// Child list of sub-entries; it is empty for plain files unless the server sends entries.
        /// </summary>
        public XmlElement_SubDirListe m_SubDirArray = new XmlElement_SubDirListe();

        public XmlElement_Dateiliste_Item() : base("Item")
        {
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlFName);
            AddXmlElement(m_XmlIsDirectory);
            AddXmlElement(m_XmlGroesse);
            AddXmlElement(m_XmlZeitstempel);
            AddXmlElement(m_SubDirArray);
        }

        /// <summary>
        /// Returns the DateTime.CompareTo result: positive when the item's timestamp is after the
        /// argument, negative when before, 0 when equal.
        /// </summary>
        public int CompareZeitstempel( DateTime Zeitstempel)
        {
            return m_XmlZeitstempel.Value.CompareTo(Zeitstempel);
        }

        /// <summary>
        /// True when the stored timestamp is later than the given time.
        /// </summary>
        public bool IstAelter(DateTime Zeitstempel)
        {
            return CompareZeitstempel( Zeitstempel) > 0;
        }

        /// <summary>
        /// True when the stored timestamp is earlier than the given time.
        /// </summary>
        public bool IstJuenger(DateTime Zeitstempel)
        {
            return CompareZeitstempel( Zeitstempel) < 0;
        }


        /// <summary>
        /// Only the file name is searched, through CCommon.Contains; directory flag, size and time
        /// play no part.
        /// </summary>
        public bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_XmlFName.Value, Suchbegriff)) return true;
            return false;
        }
    }
}
