/*
 * Edits a tech-data document's BV1 and BV2 through one wizard step. The constructor hands both
 * values to the step. DataHasChanged compares the step's values with the document's.
 * UpdateData_CanBlock writes them back before the base update runs.
 */
using System;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;

namespace FenbeVan.Assistenten
{
    public class CAssistentMainPage_BearbeiteBV : CAssistentMainPage_BearbeiteDocBase
    {
        private FenbeVan.DocView.CBaseDocument_TechData m_Doc;
        public CAssistentSchritt_BV m_BVPage;

        public CAssistentMainPage_BearbeiteBV(FenbeVan.DocView.CBaseDocument_TechData _Doc) : base(_Doc)
        {
            m_Doc = _Doc;

            m_BVPage = new CAssistentSchritt_BV(this);
            m_BVPage.m_BV1 = m_Doc.m_BV.BV1;
            m_BVPage.m_BV2 = m_Doc.m_BV.BV2;
            m_Schritte.Add(m_BVPage);
        }

        protected override bool DataHasChanged()
        {
            // Either value differing reports a change. The base class only decides when both are
            // equal.
            if (!m_Doc.m_BV.BV1.Equals(m_BVPage.m_BV1))
                return true;

            if (!m_Doc.m_BV.BV2.Equals(m_BVPage.m_BV2))
                return true;

            return base.DataHasChanged();
        }

        protected override CSuccessResult UpdateData_CanBlock()
        {
            // Both values are written before the base update, so the base sees the edited
            // document.
            m_Doc.m_BV.BV1 = m_BVPage.m_BV1;
            m_Doc.m_BV.BV2 = m_BVPage.m_BV2;
            return base.UpdateData_CanBlock();
        }


    }
}
