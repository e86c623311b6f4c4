/*
 * Holds a list of index entries serialised under the item element name "IDX", with new items made
 * by a factory passed to the constructor.
 */
using System;
using ObbeNex.XMLHelper;

namespace ObbeNex
{
    class CIndexDatenbankItemBaseArray<T> : XmlElementValueList_ComplexData<T> where T : CIndexDatenbankItemBase, new()
    {
        Func<T> m_CreateNewItemFct;

        public CIndexDatenbankItemBaseArray(Func<T> _CreateNewItemFct) : base(CIndexDatenbankItemBase.XMLName_IndexdatenbankItem, "")
        {
            m_CreateNewItemFct = _CreateNewItemFct;
        }

        protected override T CreateNew()
        {
            // Items come from the supplied factory rather than the new() constraint, so the caller
            // decides how each entry is built.
            return m_CreateNewItemFct();
        }
    }
}
