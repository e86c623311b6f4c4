/*
 * List tab that shows the document's single items in a searchable list view. Each row is built by
 * DataTemplate_AlmeNoItem, with the owning view handling the clicks.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.AlmeNo
{
    class CTabHeaderCtrlItem_AlmeNoItem : CTabHeaderCtrlItem_ListViewMitSuche<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>
    {
        private CMFDokuView m_AlmeNoView = null;

        //----------------------
        // CTor
        //----------------------
        public CTabHeaderCtrlItem_AlmeNoItem(CMFDokuView _AlmeNoView) : base("Foto-Doku")
        {
            m_AlmeNoView = _AlmeNoView;
        }

        protected override DataTemplate CreateDataTemplate()
        {
            return DataTemplate_AlmeNoItem.Create(m_AlmeNoView);
        }

        /// <summary>
        /// Always reports success, since the data already sits in the loaded document.
        /// </summary>
        protected override CSuccessResult HabeDatenGeladen()
        {
            return CSuccessResult.OK(null);
        }

        /// <summary>
        /// Returns the document's live item list rather than a copy made here.
        /// </summary>
        protected override IList<XmlElement_ReSyncVonPC_FotoDoku_SingleItem> GetBaseDataArray()
        {
            return m_AlmeNoView.m_AlmeNoDoc.m_XmlSingleItemArray.GetList();
        }
    }
}
