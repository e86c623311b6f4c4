/*
 * Handles the polygon hatch style for multi-edit, together with the Skia preview that draws it.
 * The style starts from the reference polygon and becomes null ("mixed") when any selected polygon
 * differs. Picking a style in the preview stores it, passes the chosen colour to the colour
 * option, and marks the page changed. OnUpdateData applies a known style to every polygon that
 * differs.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.Pages;

namespace FenbeVan.MehrfachesBearbeiten
{
    class CSkiaMehrfachesBearbeitenPolygonStyle : CSkiaPolygonStyle
    {
        protected CMehrfachesBearbeitenOptionPolygonStil m_ParentOption;
        protected PageMehrfachesBearbeiten m_ParentPage;

        public CSkiaMehrfachesBearbeitenPolygonStyle(CMehrfachesBearbeitenOptionPolygonStil _ParentOption, PageMehrfachesBearbeiten _ParentPage)
            : base(new CPolygon(), _ParentPage.GetUeberschriftLabel())
        {
            m_ParentOption = _ParentOption;
            m_ParentPage = _ParentPage;
        }


        /// <summary>
        /// Before each paint, the current colour is copied in through the colour option, if the
        /// page has one, and so is the style. A mixed style is previewed as FullSolid.
        /// </summary>
        protected override void SkiaCtrl_PaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args)
        {
            m_ParentPage?.GetOption<CMehrfachesBearbeitenOptionFarbe>()?.Init(m_Cur);
            m_Cur.Style = m_ParentOption.m_CurStyle != null ? (T_HatchStyle)m_ParentOption.m_CurStyle : T_HatchStyle.FullSolid;

            base.SkiaCtrl_PaintSurface(sender, args);
        }
    }

    public class CMehrfachesBearbeitenOptionPolygonStil : CMehrfachesBearbeitenOptionBase
    {
        protected CPolygon m_Polygon;
        /// <summary>
        /// Null means the selected polygons have different styles.
        /// </summary>
        public T_HatchStyle? m_CurStyle = null;

        private CValueInputHelper m_ValueStyle;

        private CSkiaMehrfachesBearbeitenPolygonStyle m_SkiaStyle;

        public CMehrfachesBearbeitenOptionPolygonStil(CPolygon o) : base(o)
        {
            m_Polygon = o;
            m_CurStyle = o.Style;
        }

        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            return (Other as CMehrfachesBearbeitenOptionPolygonStil) != null;
        }

        private string GetTextStyle()
        {
            if(m_CurStyle != null)
            {
                return "...";
            }

            return m_StrVerschieden;
        }

        public override void BuildTab(PageMehrfachesBearbeiten Parent)
        {
            // Non-polygons are skipped, and the first mismatch sets the style to null for good.
            foreach(CBaseGrafikObject ojt in Parent.m_BaseGrafikObjectArray)
            {
                CPolygon p = ojt as CPolygon;
                if(p == null)
                {
                    continue;
                }
                if(m_CurStyle != null)
                {
                    if(m_CurStyle != p.Style)
                    {
                        m_CurStyle = null;
                    }
                }
            }

            CTabMehrfachesBearbeiten_MainTab Tab = Parent.GetOrCreateMainTab();

            m_SkiaStyle = new CSkiaMehrfachesBearbeitenPolygonStyle(this, Parent);
            m_ValueStyle = Tab.AddInput(this, "Stil", GetTextStyle, () => OnClickedStyle(Parent, Tab), null, m_SkiaStyle);
        }

        private void OnClickedStyle(PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            // The callback gets both style and colour. The colour goes to the colour option's Set
            // only if one is registered on the tab.
            m_SkiaStyle.OnClickedStyle(Parent, GetCurrentForeground(Tab), (T_HatchStyle Style, Color clr) =>
            {
                m_SkiaStyle.m_Cur.Style = Style;
                m_CurStyle = Style;
                Tab.GetOption<CMehrfachesBearbeitenOptionFarbe>()?.Set(clr, Parent, Tab);
                OnChanged(Parent, Tab);
            });
        }

        public override void OnUpdate()
        {
            UpdateCurCtrl(m_CurStyle != null, m_ValueStyle);
            m_SkiaStyle?.InvalidateSurface();
        }

        public override bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {
            // Polygons are written only after a recorded change.
            if (!m_bChanged)
            {
                return false;
            }
            bool bChanged = false;
            foreach (CBaseGrafikObject ojt in BaseGrafikObjectArray)
            {
                CPolygon p = ojt as CPolygon;
                if (p == null)
                {
                    continue;
                }

                // A mixed style is never written, and only polygons whose style differs count as
                // changed.
                if(m_CurStyle != null)
                {
                    if(m_CurStyle != p.Style)
                    {
                        bChanged = true;
                        p.Style = (T_HatchStyle)m_CurStyle;
                    }
                }
            }
            return bChanged;
        }
    }
}
