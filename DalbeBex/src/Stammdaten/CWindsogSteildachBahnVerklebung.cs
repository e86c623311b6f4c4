/*
 * Bahn entry with a boolean V, default false, registered after the base elements. Its list text is
 * just manufacturer and name, which it also uses for search and sorting.
 */
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;
using System.Collections.Generic;

namespace DalbeBex.Stammdaten
{
    public class CWindsogSteildachBahnVerklebung : CWindsogSteildachBahnBase
    {
        public string m_ListItem { get { return m_BahnListItem; } }
        public bool m_VollflaechigVerklebt { get { return m_XmlVollflaechigVerklebt.Value; } }
        private XmlElementDataValueBoolean m_XmlVollflaechigVerklebt = new XmlElementDataValueBoolean("V",false);

        public CWindsogSteildachBahnVerklebung(string _Name) : base(_Name)
        {}
        public CWindsogSteildachBahnVerklebung() : this("IT")
        {}
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.UpdateComponentsForLoadOrSave(bSave, Version);
            base.AddXmlElement(m_XmlVollflaechigVerklebt);
        }
        /// <summary>
        /// Groups by manufacturer only, and only when the manufacturer is not blank.
        /// </summary>
        public override void GetStrukturbaumZuordnung(List<string> Array)
        {
            if (!String.IsNullOrWhiteSpace(m_BahnHersteller))
            {
                Array.Add(m_BahnHersteller);
            }
        }
        /// <summary>
        /// rhs must be the same type, otherwise the cast throws; comparison ignores case.
        /// </summary>
        public override int Compare(ICompareItem rhs)
        {
            return CCompare.CompareNoCase(m_ListItem, ((CWindsogSteildachBahnVerklebung)rhs).m_ListItem);
        }
        /// <summary>
        /// Searches the joined list text, so a term spanning manufacturer and name across their
        /// single space also matches.
        /// </summary>
        public override bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_ListItem, Suchbegriff)) return true;
            return false;
        }
    }

}
