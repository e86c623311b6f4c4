/*
 * Bahn entry paired with one Befestiger item, which is registered after the base elements. The
 * Befestiger's type and schema text extend the list text used for search and sorting, and the
 * schema text also drives grouping.
 */
using ObbeNex.Base;
using System;
using System.Collections.Generic;

namespace DalbeBex.Stammdaten
{
    public class CWindsogSteildachBahnUndBefestiger : CWindsogSteildachBahnBase
    {
        /// <summary>
        /// Rebuilt on every read from the Bahn list text, m_BefTyp and the schema text, separated
        /// by single spaces.
        /// </summary>
        public string m_ListItem { get { return m_BahnListItem + " " + m_Befestiger.m_BefTyp + " " + m_Befestiger.GetBefSchemaAlsText(); } }
        public CWindsogSteildachEinzelnerBefestigerItem m_Befestiger = new CWindsogSteildachEinzelnerBefestigerItem();

        public CWindsogSteildachBahnUndBefestiger(string _Name) : base(_Name)
        {}
        public CWindsogSteildachBahnUndBefestiger() : this("IT")
        {}
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.UpdateComponentsForLoadOrSave(bSave, Version);
            base.AddXmlElement(m_Befestiger);
        }
        /// <summary>
        /// The base search covers name and manufacturer; the list text adds type and schema.
        /// </summary>
        public override bool Match(string Suchbegriff)
        {
            if (base.Match(Suchbegriff)) return true;
            if (CCommon.Contains(m_ListItem, Suchbegriff)) return true;
            return false;
        }
        /// <summary>
        /// Groups first by schema text, then by manufacturer when it is not blank.
        /// </summary>
        public override void GetStrukturbaumZuordnung(List<string> Array)
        {
            Array.Add(m_Befestiger.GetBefSchemaAlsText());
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
            return CCompare.CompareNoCase(m_ListItem, ((CWindsogSteildachBahnUndBefestiger)rhs).m_ListItem);
        }
    }

}
