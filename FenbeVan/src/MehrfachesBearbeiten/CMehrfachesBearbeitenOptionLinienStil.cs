/*
 * Handles line thickness and line style for multi-edit of edges. Both values start from the
 * reference edge. BuildTab sets a value to null as soon as any selected edge differs, and null
 * then means "mixed". BuildTab adds two main-tab rows, each with a Skia preview. Picking a value
 * in a preview stores it and calls OnChanged. OnUpdateData writes only the values that are not
 * null to every edge, and only when m_bChanged is set.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;

namespace FenbeVan.MehrfachesBearbeiten
{
    public class CMehrfachesBearbeitenOptionLinienStil : CMehrfachesBearbeitenOptionBase
    {
        protected CEdge m_Edge;

        private CSkiaMehrfachesBearbeitenLinendicke m_SkiaThickness;
        private CSkiaMehrfachesBearbeitenLinenstil m_SkiaStyle;

        private CValueInputHelper m_ValueThickness;
        private CValueInputHelper m_ValueStyle;
        /// <summary>
        /// Null means the selected edges differ in this property; otherwise it holds the value they
        /// all share.
        /// </summary>
        internal int? m_CurLiniendicke;
        internal CDashLine.T_DashTyp? m_CurLinienStyle;

        /// <summary>
        /// A known thickness shows "..." next to its preview; mixed values show the base class's
        /// m_StrVerschieden text.
        /// </summary>
        private string GetTextStaerke()
        {
            if(m_CurLiniendicke != null)
            {
                return "...";
            }

            return m_StrVerschieden;
        }

        private string GetboolStil()
        {
            if (m_CurLinienStyle != null)
            {
                return "...";
            }
            return m_StrVerschieden;
        }

        public CMehrfachesBearbeitenOptionLinienStil(CEdge o) : base(o)
        {
            m_Edge = o;
            m_CurLiniendicke = m_Edge.Liniendicke;
            m_CurLinienStyle = m_Edge.m_LinienStyle;
        }

        /// <summary>
        /// Any other line-style option counts as equal, whatever its values.
        /// </summary>
        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            return (Other as CMehrfachesBearbeitenOptionLinienStil) != null;
        }

        /// <summary>
        /// Non-edges are skipped. Once a value is null it stays null. For example, reference
        /// thickness 2 with edges of thickness 2 and 3 gives null.
        /// </summary>
        public override void BuildTab(PageMehrfachesBearbeiten Parent)
        {
            foreach (CBaseGrafikObject ojt in Parent.m_BaseGrafikObjectArray)
            {
                CEdge e = ojt as CEdge;
                if (e == null)
                    continue;

                if (m_CurLiniendicke != null)
                {
                    if (m_CurLiniendicke != e.Liniendicke)
                    {
                        m_CurLiniendicke = null;
                    }
                }
                if (m_CurLinienStyle != null)
                {
                    if (m_CurLinienStyle != e.m_LinienStyle)
                    {
                        m_CurLinienStyle = null;
                    }
                }
            }

            CTabMehrfachesBearbeiten_MainTab Tab = Parent.GetOrCreateMainTab();

            m_SkiaThickness = new CSkiaMehrfachesBearbeitenLinendicke(this, Parent);
            m_SkiaStyle = new CSkiaMehrfachesBearbeitenLinenstil(this, Parent);
            // The lambdas capture Parent and Tab, so a later click reaches the same page and tab.
            m_ValueThickness = Tab.AddInput(this, "Stärke", GetTextStaerke, () => OnClickedEdgeStrenght(Parent, Tab), null, m_SkiaThickness);
            m_ValueStyle = Tab.AddInput(this, "Stil", GetboolStil, () => OnClickedSetzEdgeStyle(Parent, Tab), null, m_SkiaStyle);
        }

        private void OnClickedEdgeStrenght(PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            // The callback reads the value the preview edge holds after the pick and makes it the
            // common value.
            m_SkiaThickness.OnClickedThickness(Parent, GetCurrentForeground(Tab), () =>
            {
                m_CurLiniendicke = m_SkiaThickness.m_CurEdge.Liniendicke;
                OnChanged(Parent, Tab);
            });
        }
        private void OnClickedSetzEdgeStyle(PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            m_SkiaStyle.OnClickedStyle(Parent, GetCurrentForeground(Tab), () =>
            {
                m_CurLinienStyle = m_SkiaStyle.m_CurEdge.m_LinienStyle;
                OnChanged(Parent, Tab);
            });
        }
        public override void OnUpdate()
        {
            // The rows' state follows whether each value is common or mixed, and the previews are
            // redrawn.
            UpdateCurCtrl(m_CurLiniendicke != null, m_ValueThickness);
            UpdateCurCtrl(m_CurLinienStyle != null, m_ValueStyle);
            m_SkiaThickness?.InvalidateSurface();
            m_SkiaStyle?.InvalidateSurface();
        }

        public override bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {
            // Without a recorded change the edges stay untouched, even when the stored values
            // differ from them.
            if(!m_bChanged)
            {
                return false;
            }
            bool bChanged = false;

            foreach (CBaseGrafikObject ojt in BaseGrafikObjectArray)
            {
                CEdge e = ojt as CEdge;
                if (e == null)
                    continue;
                // A mixed (null) property is left as each edge has it.
                if(m_CurLiniendicke != null)
                {
                    if(e.Liniendicke != m_CurLiniendicke.Value)
                    {
                        bChanged = true;
                        e.Liniendicke = m_CurLiniendicke.Value;
                    }
                }
                if(m_CurLinienStyle != null)
                {
                    if(e.m_LinienStyle != m_CurLinienStyle.Value)
                    {
                        bChanged = true;
                        e.m_LinienStyle = m_CurLinienStyle.Value;
                    }
                }
            }
            // True only when at least one edge got a different value.
            return bChanged;
        }
    }
}
