/*
 * One entry of a Bahn's BITAR width list, element name BIT, holding article number A and width B;
 * GetBahnbreiteWirksam reads B from it.
 */
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;

namespace DalbeBex.Stammdaten
{
    public class CWindsogSteildachBahnbreiteItem : XmlElementComplexData
    {
        public string m_ArtNr { get { return m_XmlArtNr.Value; } }
        private XmlElementDataValueString m_XmlArtNr = new XmlElementDataValueString("A");
        public double m_Breite { get { return m_XmlBreite.Value; } }
        private XmlElementDataValueDouble m_XmlBreite = new XmlElementDataValueDouble("B", -1, 0);
        public CWindsogSteildachBahnbreiteItem() : base("BIT")
        {}
        /// <summary>
        /// A is registered before B, in the same order for load and save.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.AddXmlElement(m_XmlArtNr);
            base.AddXmlElement(m_XmlBreite);
        }
    }
}
