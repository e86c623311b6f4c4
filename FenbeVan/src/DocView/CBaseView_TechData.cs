/*
 * Builds the list of frame contents shown for a technical-data document: always a building-data
 * frame, then for pitched roofs a plan-view polygon set titled "Aufsicht" that can be edited.
 */
using ObbeNex.DocView;
using FenbeVan.FrameContent;
using FenbeVan.BasePolygon;
using FenbeVan.Pages;
using System.Collections.Generic;

namespace FenbeVan.DocView
{
    public class CBaseView_TechData : CView
    {
        CBaseDocument_TechData m_Doc;
        public CBaseView_TechData(CBaseDocument_TechData _Doc) : base(_Doc)
        {
            m_Doc = _Doc;
        }
        protected CFrameContent_PolygonSet AddPolygonSet(List<CFrameContent> content, CPolygonSet PolygonSet, string Title, IGetObjectInfoPagePolygonSet _GetObjectInfo = null)
        {
            CFrameContent_PolygonSet p = new CFrameContent_PolygonSet(this, PolygonSet, m_Doc, Title, 20, _GetObjectInfo);
            content.Add(p);
            return p;
        }
        protected void AddGrundriss(List<CFrameContent> content)
        {
            // Flat roofs get no plan view, so only the building-data frame remains.
            if (m_Doc.IstFlachdach())
                return;
            CFrameContent_PolygonSet p = AddPolygonSet(content, m_Doc.GetGrundrissPolygonSet(), "Aufsicht");
            p.m_bHabeBearbeiten = true;
        }

        /// <summary>
        /// The building-data frame is always added first, before the plan view.
        /// </summary>
        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            content.Add(new CFrameContent_BV(this, m_Doc));
            AddGrundriss(content);
        }
    }
}
