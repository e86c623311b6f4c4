/*
 * Defines one Auflast entry of the Stammdaten: a text B and four numbers L, M, V and A, each
 * backed by an XML element and exposed read-only. The Bezeichnung alone serves as list text,
 * search key and sort key.
 */
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;
using System.Collections.Generic;

namespace DalbeBex.Stammdaten
{
    public class CWindsogAuflastItem : CStammdatenListViewItem
    {
        public string m_Bezeichnung { get { return m_XmlBezeichnung.Value; } }
        private XmlElementDataValueString m_XmlBezeichnung = new XmlElementDataValueString("B");

        public double m_Last { get { return m_XmlLast.Value; } }
        private XmlElementDataValueDouble m_XmlLast = new XmlElementDataValueDouble("L",-1, 0);
        public double m_Mindesthoehe { get { return m_XmlMindesthoehe.Value; } }
        private XmlElementDataValueDouble m_XmlMindesthoehe = new XmlElementDataValueDouble("M", -1, 0);
        public double m_Vielfache { get { return m_XmlVielfache.Value; } }
        private XmlElementDataValueDouble m_XmlVielfache = new XmlElementDataValueDouble("V", -1, 0);
        public double m_Abflussbeiert { get { return m_XmlAbflussbeiert.Value; } }
        private XmlElementDataValueDouble m_XmlAbflussbeiert = new XmlElementDataValueDouble("A", -1, 0);

        public string m_ListItem { get { return m_Bezeichnung; } }

        public CWindsogAuflastItem(string _Name) : base(_Name)
        {}
        /// <summary>
        /// Uses element name IT; a parameterless constructor is required by the new() constraint of
        /// CStammdaten_Windsog.
        /// </summary>
        public CWindsogAuflastItem() : this("IT")
        {}
        /// <summary>
        /// Only the Bezeichnung is searched, through CCommon.Contains.
        /// </summary>
        public override bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_ListItem, Suchbegriff)) return true;
            return false;
        }
        /// <summary>
        /// Registers the same five elements in the same order for loading and saving.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.AddXmlElement(m_XmlBezeichnung);
            base.AddXmlElement(m_XmlLast);
            base.AddXmlElement(m_XmlMindesthoehe);
            base.AddXmlElement(m_XmlVielfache);
            base.AddXmlElement(m_XmlAbflussbeiert);
        }
        /// <summary>
        /// Adds no grouping entries, unlike the Bahn items.
        /// </summary>
        public override void GetStrukturbaumZuordnung(List<string> Array)
        {
        }
        /// <summary>
        /// rhs must be a CWindsogAuflastItem, otherwise the cast throws; ordering ignores case.
        /// </summary>
        public override int Compare(ICompareItem rhs)
        {
            return CCompare.CompareNoCase(m_ListItem, ((CWindsogAuflastItem)rhs).m_ListItem);
        }
    }
}
