/*
 * Base of every XML-mapped node: it holds the upper-cased element name and the abstract WriteTo
 * and ReadFrom pair, and builds two helpers on top of them. GetAsXMLString writes the node under a
 * fresh root element and returns the document text; CopyFromViaXml copies another node by writing
 * it with all values and reading the result back into this one.
 */
using ObbeNex.Base;
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace ObbeNex.XMLHelper
{
    public abstract class XmlElementDataBase
    {
        private string _XmlElementName;
        public string m_XmlElementName
        {
            get { return _XmlElementName; }
            set
            {
                // Upper-casing here too keeps names comparable with the upper-cased tags in
                // XmlElementComplexData.ReadFrom; a null name throws.
                _XmlElementName = value.ToUpper();
            }
        }
        public abstract CSuccessResult WriteTo(int MainVersion, XElement Parent, bool bWriteAll);
        public abstract CSuccessResult ReadFrom(int MainVersion, XElement Parent);

        public XmlElementDataBase(string _Name)
        {
            m_XmlElementName = _Name.ToUpper();
        }
        public virtual void ResetForRead()
        {
        }
        public virtual string GetAsXMLString(int MainVersion = 1)
        {
            XDocument Doc = new XDocument();
            XElement Z = new XElement(m_XmlElementName);
            Doc.Add(Z);
            // A failed write yields the empty string rather than a partial document.
            if (!CSuccessResult.Success(WriteTo(MainVersion, Z, false)))
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            using (StringWriter writer = new StringWriter(sb))
            {
                Doc.Save(writer);
            }
            return sb.ToString();
        }

        public virtual bool CopyFromViaXml(XmlElementDataBase Other, int MainVersion = 1)
        {
            if (this == Other)
            {
                return true;
            }

            string ElementName = m_XmlElementName;
            if (string.IsNullOrEmpty(ElementName))
            {
                // XElement cannot take an empty name, so a fixed root name is used instead.
                ElementName = "R";
            }

            XDocument Doc = new XDocument();
            XElement Z = new XElement(ElementName);
            Doc.Add(Z);
            // bWriteAll true writes default values too, so every field of this node is
            // overwritten, not just those Other changed.
            if (!CSuccessResult.Success(Other.WriteTo(MainVersion, Z, true)))
            {
                return false;
            }
            if (!CSuccessResult.Success(ReadFrom(MainVersion, Z)))
            {
                return false;
            }

            return true;
        }
    }
}
