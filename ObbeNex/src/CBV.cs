/*
 * Holds two string values, BV1 and BV2, as an XML-mapped complex node; each property reads and
 * writes its child value object, and UpdateComponentsForLoadOrSave registers both children for the
 * base class to write or read.
 */
using System;
using ObbeNex.XMLHelper;

namespace ObbeNex
{
    public class CBV : XmlElementComplexData
    {
        private XmlElementDataValueString m_BV1 = new XmlElementDataValueString("BV1");
        public string BV1
        {
            get => m_BV1.Value;
            set => m_BV1.Value = value;
        }
        private XmlElementDataValueString m_BV2 = new XmlElementDataValueString("BV2");
        public string BV2
        {
            get => m_BV2.Value;
            set => m_BV2.Value = value;
        }

        public CBV(string _Name) : base(_Name)
        {
        }

        /// <summary>
        /// Runs before every read and write, in both directions and for any version, so tags BV1
        /// and BV2 always map onto these two children.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_BV1);
            AddXmlElement(m_BV2);
        }
    }
}
