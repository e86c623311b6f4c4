/*
 * Master data whose items form one XML list of complex elements. The list is created with the
 * given element name, registered for every load and save, and exposed through m_ItemArray.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.XMLHelper;

namespace ObbeNex.DocView
{
    public abstract class CStammdatenBase_ComplexData<T> : CStammdatenBase where T : XmlElementComplexData, new()
    {
        public XmlElementValueList_ComplexData<T> m_XmlDataArray;
        public List<T> m_ItemArray
        {
            get
            {
                return m_XmlDataArray.GetList();
            }
        }

        public CStammdatenBase_ComplexData(String _Name)
        {
            m_XmlDataArray = new XmlElementValueList_ComplexData<T>(_Name, "");
        }

        /// <summary>
        /// Registers the list regardless of direction or file version.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlDataArray);
        }
    }
}
