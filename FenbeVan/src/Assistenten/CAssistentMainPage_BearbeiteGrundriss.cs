/*
 * Lets the user pick a roof type for a tech-data document. The constructor registers a roof-type
 * selection step preset with the document's current type, and the update passes the selected item
 * to the document's SetDachTyp.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using FenbeVan.Dachtypen;
using FenbeVan.DocView;

namespace FenbeVan.Assistenten
{
    class CAssistentMainPage_BearbeiteGrundriss : CAssistentMainPage_BearbeiteDocBase
    {
        private FenbeVan.DocView.CBaseDocument_TechData m_Doc;
        public CAssistentSchritt_DachtypWahl m_AssistentSchritt_DachtypWahl;

        public CAssistentMainPage_BearbeiteGrundriss(FenbeVan.DocView.CBaseDocument_TechData _Doc) : base(_Doc)
        {
            m_Doc = _Doc;
            m_AssistentSchritt_DachtypWahl = CAssistentSchritt_DachtypWahl.AddToAssistent(m_Doc.GetDachtypArt(), this);
        }

        protected override bool DataHasChanged()
        {
            // Reports a change whatever the selection, so the update always runs.
            return true;
        }

        protected override CSuccessResult UpdateData_CanBlock()
        {
            var Result = m_Doc.SetDachTyp(m_AssistentSchritt_DachtypWahl.GetSelectedItem());
            // A failed SetDachTyp result is returned as is, and the base update is skipped.
            if (!CSuccessResult.Success(Result))
                return Result;

            return base.UpdateData_CanBlock();
        }
    }
}
