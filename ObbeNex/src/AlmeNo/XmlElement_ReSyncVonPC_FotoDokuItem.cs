/*
 * XML complex element, named "IT" by default, that holds a list of single photo-documentation
 * items under "SIT". The list is registered on both load and save, so one element serves both
 * directions.
 */
using ObbeNex.DocView;
using ObbeNex.Pages;
using ObbeNex.XMLHelper;

namespace ObbeNex.AlmeNo
{
    public class XmlElement_ReSyncVonPC_FotoDokuItem : XmlElementComplexData
    {
        public XmlElementValueList_ComplexData<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> m_XmlSingleItemArray = new XmlElementValueList_ComplexData<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>("SIT");

        public XmlElement_ReSyncVonPC_FotoDokuItem(string _Name = "IT") : base(_Name)
        {
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlSingleItemArray);
        }

        /// <summary>
        /// Linear search using each item's IsEqual; returns the first matching index, or -1 when
        /// nothing matches or the list is empty.
        /// </summary>
        public int FindIndex(XmlElement_ReSyncVonPC_FotoDoku_SingleItem Item)
        {
            for (int i = 0; i < m_XmlSingleItemArray.GetList().Count; i++)
            {
                if (m_XmlSingleItemArray.GetList()[i].IsEqual(Item))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Sums CalcSizeDokuItem over all items of the given element; an empty list gives 0.
        /// </summary>
        private static long CalcSizeDoku(XmlElement_ReSyncVonPC_FotoDokuItem Doku)
        {
            long Size = 0;
            foreach (var it in Doku.m_XmlSingleItemArray.GetList())
            {
                Size += it.CalcSizeDokuItem();
            }
            return Size;
        }
    }
}
