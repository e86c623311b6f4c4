/*
 * Shows a technical-data document's BV values as a text frame titled "BV", with an edit action
 * that opens an assistant page on the same document.
 */
using System.Collections.Generic;

using FenbeVan.DocView;

using Xamarin.Forms;
using ObbeNex.DocView;
using ObbeNex.Base;
using ObbeNex.Pages;

namespace FenbeVan.FrameContent
{
    public class CFrameContent_BV : CFrameContent_SimpleText
    {
        CBaseDocument_TechData m_Doc;
        public CFrameContent_BV(PageBaseWithProgress _Parent, CBaseDocument_TechData _Doc) : base(_Parent, "", "")
        {
            m_Doc = _Doc;
        }
        protected override string GetText()
        {
            string s = m_Doc.m_BV.BV1;
            // BV2 is added on its own line only when it has visible characters, so BV1 "A" with
            // BV2 " " gives just "A".
            if(!string.IsNullOrWhiteSpace(m_Doc.m_BV.BV2))
            {
                s += "\n" + m_Doc.m_BV.BV2;
            }
            return s;
        }
        protected override string GetTitle()
        {
            return "BV";
        }

        protected override void AddOptionActions(List<CAction> Liste)
        {
            Liste.Add(CAction.CreateAction_Bearbeiten(CreateCommand_ShowPage(new FenbeVan.Assistenten.CAssistentMainPage_BearbeiteBV(m_Doc))));
        }
    }
}
