/*
 * Abstract base for Bahn entries of the Stammdaten: overlap U, name N, manufacturer H and a width
 * list BITAR, all read from XML elements. Subclasses add their own elements after these four. They
 * share the search by name or manufacturer and the effective-width calculation.
 */
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;
using System.Collections.Generic;

namespace DalbeBex.Stammdaten
{
    public abstract class CWindsogSteildachBahnBase : CStammdatenListViewItem
    {
        public double m_Ueberdeckung { get { return m_XmlUeberdeckung.Value; } }
        public string m_BahnName { get { return m_XmlBahnName.Value; } }
        public string m_BahnHersteller { get { return m_XmlBahnHersteller.Value; } }
        public List<CWindsogSteildachBahnbreiteItem> m_BahnBreiten { get { return m_XmlBahnBreiten.GetList(); } }

        /// <summary>
        /// Manufacturer, one space, then name; subclasses build their list text from it.
        /// </summary>
        public string m_BahnListItem { get { return m_BahnHersteller + " " + m_BahnName; } }
        private XmlElementDataValueDouble m_XmlUeberdeckung = new XmlElementDataValueDouble("U", -1, 0);
        private XmlElementDataValueString m_XmlBahnName = new XmlElementDataValueString("N");
        private XmlElementDataValueString m_XmlBahnHersteller = new XmlElementDataValueString("H");
        private XmlElementValueList_ComplexData<CWindsogSteildachBahnbreiteItem> m_XmlBahnBreiten = new XmlElementValueList_ComplexData<CWindsogSteildachBahnbreiteItem>("BITAR", "");

        public CWindsogSteildachBahnBase(string _Name) : base(_Name)
        {}

        /// <summary>
        /// Subclasses call this first and then register their own elements, so these four keep
        /// their position.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.AddXmlElement(m_XmlUeberdeckung);
            base.AddXmlElement(m_XmlBahnName);
            base.AddXmlElement(m_XmlBahnHersteller);
            base.AddXmlElement(m_XmlBahnBreiten);
        }
        public override bool Match(string Suchbegriff)
        {
            if (CCommon.Contains(m_BahnName, Suchbegriff)) return true;
            if (CCommon.Contains(m_BahnHersteller, Suchbegriff)) return true;
            return false;
        }

        /// <summary>
        /// Effective width is the listed width minus the overlap divided by 100: width 1.00 with
        /// overlap 8 gives 0.92. An index outside the list yields 1.0 instead of throwing.
        /// </summary>
        public double GetBahnbreiteWirksam(int Index)
        {
            if (Index < 0 || Index >= m_BahnBreiten.Count) return 1.0;
            return m_BahnBreiten[Index].m_Breite - m_Ueberdeckung / 100.0;
        }
    }
}
