/*
 * Lets the user edit several selected graphic objects at once, one option object per editable
 * property (colour, line style, polygon style, elements). CMehrfachesBearbeitenBase starts from
 * the options of one object and, in BuildTabs, drops each option that any selected object's
 * counterpart does not match. It then asks each remaining option to build its controls on the page
 * and refresh them. Changes the user makes are held in each option and marked with m_bChanged.
 * They are written back to every selected object only through OnUpdateData. A line-style preview
 * control reads the colour and line-style options while it paints.
 */
using FenbeVan.BasePolygon;
using FenbeVan.Pages;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.MehrfachesBearbeiten
{
    public class CMehrfachesBearbeitenBase
    {
        public CMehrfachesBearbeitenOptionFarbe m_Farbe;
        public CMehrfachesBearbeitenOptionLinienStil m_LinienStil;
        public CMehrfachesBearbeitenOptionPolygonStil m_PolygonStil;
        public CMehrfachesBearbeitenOptionElemente m_Elemente;

        protected CBaseGrafikObject m_BaseGrafikObject;
        public CMehrfachesBearbeitenBase(CBaseGrafikObject o)
        {
            m_BaseGrafikObject = o;
        }

        internal void BuildTabs(PageMehrfachesBearbeiten Parent)
        {
            // The array may include the object these options came from; comparing it with itself
            // is harmless because IsEqual only checks the option type. A null counterpart also
            // fails every IsEqual check, so the option is dropped.
            foreach (var o in Parent.m_BaseGrafikObjectArray)
            {
                var Other = o.GetMehrfachesBearbeiten();

                if (m_Farbe != null && !m_Farbe.IsEqual(Other.m_Farbe))
                    m_Farbe = null;
                if (m_LinienStil != null && !m_LinienStil.IsEqual(Other.m_LinienStil))
                    m_LinienStil = null;
                if (m_PolygonStil != null && !m_PolygonStil.IsEqual(Other.m_PolygonStil))
                    m_PolygonStil = null;
                if (m_Elemente != null && !m_Elemente.IsEqual(Other.m_Elemente))
                    m_Elemente = null;
            }

            // BuildTab must run before OnUpdate, because OnUpdate styles controls that only exist
            // after BuildTab, such as m_CtrlFarbe.
            BuildTab(m_Farbe, Parent);
            BuildTab(m_LinienStil, Parent);
            BuildTab(m_PolygonStil, Parent);
            BuildTab(m_Elemente, Parent);
        }

        private void BuildTab(CMehrfachesBearbeitenOptionBase Opt, PageMehrfachesBearbeiten Parent)
        {
            if(Opt!=null) Opt.BuildTab(Parent);
            if (Opt != null) Opt.OnUpdate();
        }
    }

    public abstract class CMehrfachesBearbeitenOptionBase
    {
        /// <summary>
        /// Text shown in place of a value when the selected objects disagree on it.
        /// </summary>
        protected const string m_StrVerschieden = "verschieden";
        protected CBaseGrafikObject m_BaseGrafikObject;
        /// <summary>
        /// Set by OnChanged; OnUpdateData writes nothing back unless this is true.
        /// </summary>
        protected bool m_bChanged = false;

        public CMehrfachesBearbeitenOptionBase(CBaseGrafikObject o)
        {
            m_BaseGrafikObject = o;
        }

        public abstract bool IsEqual(CMehrfachesBearbeitenOptionBase Other);

        protected void OnChanged(PageMehrfachesBearbeiten Parent)
        {
            m_bChanged = true;
        }
        /// <summary>
        /// Marks the option changed and lets the tab react at once, for example to repaint previews
        /// that depend on this option.
        /// </summary>
        protected void OnChanged(PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            OnChanged(Parent);
            Tab.OnChangedNow();
        }
        public virtual void OnUpdate() { }
        public virtual bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {return false; }

        public virtual void BuildTab(PageMehrfachesBearbeiten Parent){}

        /// <summary>
        /// Paints with a throwaway object that starts black; the colour option overwrites it only
        /// when a single common colour is known. Black is therefore returned when the tab has no
        /// colour option or the colours are mixed.
        /// </summary>
        protected Color GetCurrentForeground(CTabMehrfachesBearbeiten_MainTab Tab)
        {
            var Opt_Farbe = Tab.GetOption<CMehrfachesBearbeitenOptionFarbe>();
            CBaseGrafikObject Dummy = new CBaseGrafikObject();
            Dummy._ForegroundColor = Color.Black;
            if (Opt_Farbe != null) Opt_Farbe.Init(Dummy);
            return Dummy._ForegroundColor;
        }

        /// <summary>
        /// Shows the value editor when a value exists and the plain label otherwise. Content is
        /// only reassigned when it differs, and a null target leaves the frame unchanged.
        /// </summary>
        protected static void UpdateCurCtrl(bool bHasValue, CValueInputHelper inpHelper)
        {
            View CurCtrl = bHasValue ? inpHelper.m_OtherMainContent : inpHelper.m_Label;
            if (CurCtrl != null && inpHelper.m_MainFrame.Content != CurCtrl)
            {
                inpHelper.m_MainFrame.Content = CurCtrl;
            }
        }
    }

    public abstract class CMehrfachesBearbeitenOptionElemente : CMehrfachesBearbeitenOptionBase
    {
        public CMehrfachesBearbeitenOptionElemente(CBaseGrafikObject o)
            : base(o)
        {

        }
        /// <summary>
        /// Feeds every selected object's material list into one shared elements tab, passing true
        /// only for the first object; DoneUpdateCurSel runs once after all lists are in.
        /// </summary>
        public override void BuildTab(PageMehrfachesBearbeiten Parent)
        {
            var Tab = Parent.GetOrCreateElementeTab(m_BaseGrafikObject);

            for (int i = 0; i < Parent.m_BaseGrafikObjectArray.Count; i++)
            {
                var o = Parent.m_BaseGrafikObjectArray[i];
                Tab.UpdateCurSel(o.m_MaterialArray.GetList(), i == 0);
            }

            Tab.DoneUpdateCurSel();
        }

    }
    public class CMehrfachesBearbeitenOptionElemente_Polygon : CMehrfachesBearbeitenOptionElemente
    {
        private CPolygon m_Polygon;
        public CMehrfachesBearbeitenOptionElemente_Polygon(CPolygon o)
            : base(o)
        {
            m_Polygon = o;
        }
        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            // Matches only the same concrete subclass, so a mix of polygons and edges loses the
            // elements tab, while the colour option (any Farbe subclass) survives such a mix.
            return Other is CMehrfachesBearbeitenOptionElemente_Polygon;
        }
    }

    public class CMehrfachesBearbeitenOptionElemente_Edge : CMehrfachesBearbeitenOptionElemente
    {
        private CEdge m_Edge;
        public CMehrfachesBearbeitenOptionElemente_Edge(CEdge o)
            : base(o)
        {
            m_Edge = o;
        }
        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            return Other is CMehrfachesBearbeitenOptionElemente_Edge;
        }
    }

    public class CMehrfachesBearbeitenOptionElemente_Vertex : CMehrfachesBearbeitenOptionElemente
    {
        private CVertex m_Vertex;
        public CMehrfachesBearbeitenOptionElemente_Vertex(CVertex o)
            : base(o)
        {
            m_Vertex = o;
        }

        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            return Other is CMehrfachesBearbeitenOptionElemente_Vertex;
        }
    }

    public abstract class CMehrfachesBearbeitenOptionFarbe : CMehrfachesBearbeitenOptionBase
    {
        /// <summary>
        /// Null means the selected objects have different colours; the constructor starts from the
        /// source object's colour.
        /// </summary>
        protected Color? m_AktuelleFarbe;

        public CMehrfachesBearbeitenOptionFarbe(CBaseGrafikObject o)
            : base(o)
        {
            m_AktuelleFarbe = o._ForegroundColor;
        }

        public override bool IsEqual(CMehrfachesBearbeitenOptionBase Other)
        {
            return (Other is CMehrfachesBearbeitenOptionFarbe);
        }

        private string GetTextFarbwahl()
        {
            if (m_AktuelleFarbe == null)
                return m_StrVerschieden;
            return "...";
        }

        private CValueInputHelper m_CtrlFarbe;
        public override void BuildTab(PageMehrfachesBearbeiten Parent)
        {
            var Tab = Parent.GetOrCreateMainTab();

            // Checks for a common colour across the selection: with colours red, red and blue, the
            // third object sets this to null, and the label then shows the "differs" text.
            foreach (var o in Parent.m_BaseGrafikObjectArray)
            {
                if (m_AktuelleFarbe == null) break;
                if (m_AktuelleFarbe != o._ForegroundColor)
                {
                    m_AktuelleFarbe = null;
                    break;
                }
            }

            m_CtrlFarbe = Tab.AddInput(this, "Farbe", GetTextFarbwahl, () =>
             {
                 OnClickedFarbe(Parent, Tab);
             }, null, null);
            m_CtrlFarbe.m_Label.HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        /// <summary>
        /// Copies the common colour onto o; o is left untouched when the colours are mixed.
        /// </summary>
        internal void Init(CBaseGrafikObject o)
        {
            if (m_AktuelleFarbe != null) o._ForegroundColor = m_AktuelleFarbe.Value;
        }
        /// <summary>
        /// Counts as a change only if the colour really differs or was mixed before, so setting the
        /// same colour again does not set m_bChanged.
        /// </summary>
        internal void Set(Color clr, PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            if (m_AktuelleFarbe == null || m_AktuelleFarbe.Value!=clr)
            {
                m_AktuelleFarbe = clr;
                OnChanged(Parent, Tab);
            }
        }
        protected virtual void OnNeueFarbe(Color clr)
        {
            m_AktuelleFarbe = clr;
        }
        private void OnClickedFarbe(PageMehrfachesBearbeiten Parent, CTabMehrfachesBearbeiten_MainTab Tab)
        {
            // When colours are mixed, the picker starts at the source object's colour.
            CDialogColorPicker Dialog = new CDialogColorPicker(m_AktuelleFarbe == null ? m_BaseGrafikObject._ForegroundColor : m_AktuelleFarbe.Value, "Farbe");
            Dialog.OnSelItem += (object o, Color e) =>
            {
                OnNeueFarbe(e);
                OnChanged(Parent, Tab);
            };
            Parent.ShowDialog(Dialog);
        }

        public override void OnUpdate()
        {
            // Mixed colours leave the label unstyled; otherwise it takes the colour as background
            // with a contrasting text colour.
            if (m_CtrlFarbe != null && m_AktuelleFarbe != null)
            {
                m_CtrlFarbe.m_Label.BackgroundColor = m_AktuelleFarbe.Value;
                m_CtrlFarbe.m_Label.TextColor = CCommon.ContrastColor(m_AktuelleFarbe.Value);
            }
        }
        /// <summary>
        /// Returns true only if at least one object actually got a new colour; mixed or unchanged
        /// options write nothing.
        /// </summary>
        public override bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {
            if (m_AktuelleFarbe == null) return false;
            if (!m_bChanged) return false;

            bool bAnythingChanged = false;
            foreach (var o in BaseGrafikObjectArray)
            {
                if (o._ForegroundColor != m_AktuelleFarbe.Value)
                {
                    bAnythingChanged = true;
                    o._ForegroundColor = m_AktuelleFarbe.Value;
                }
            }
            return bAnythingChanged;
        }
    }
    public class CMehrfachesBearbeitenOptionFarbe_Polygon : CMehrfachesBearbeitenOptionFarbe
    {
        private CPolygon m_Polygon;
        private CMehrfachesBearbeiten_Polygon m_Parent;
        public CMehrfachesBearbeitenOptionFarbe_Polygon(CPolygon o, CMehrfachesBearbeiten_Polygon _Parent)
            : base(o)
        {
            m_Polygon = o;
            m_Parent = _Parent;
        }
        protected override void OnNeueFarbe(Color clr)
        {
            // Only a real change from a known common colour counts; picking a colour while colours
            // are mixed leaves the hatch style alone. If the polygon style is unset (mixed) or
            // None, it is switched to _10Degree.
            if (m_AktuelleFarbe != null && m_AktuelleFarbe.Value != clr)
            {
                if (m_Parent != null && m_Parent.m_PolygonStil != null)
                {
                    if (m_Parent.m_PolygonStil.m_CurStyle == null || m_Parent.m_PolygonStil.m_CurStyle.Value == T_HatchStyle.None)
                        m_Parent.m_PolygonStil.m_CurStyle = T_HatchStyle._10Degree;
                }
            }
            base.OnNeueFarbe(clr);
        }
    }
    public class CMehrfachesBearbeitenOptionFarbe_Edge : CMehrfachesBearbeitenOptionFarbe
    {
        private CEdge m_Edge;
        public CMehrfachesBearbeitenOptionFarbe_Edge(CEdge o)
            : base(o)
        {
            m_Edge = o;
        }
    }
    public class CMehrfachesBearbeitenOptionFarbe_Vertex : CMehrfachesBearbeitenOptionFarbe
    {
        private CVertex m_Vertex;
        public CMehrfachesBearbeitenOptionFarbe_Vertex(CVertex o)
            : base(o)
        {
            m_Vertex = o;
        }
    }

    /// <summary>
    /// Preview control that draws a sample edge from (0,0,0) to (10,0,0) using the options
    /// currently chosen on the page.
    /// </summary>
    internal class CSkiaMehrfachesBearbeitenLineStyleBase : CSkiaLineStyle
    {
        protected CMehrfachesBearbeitenOptionLinienStil m_ParentOption ;
        protected PageMehrfachesBearbeiten m_ParentPage;

        public CSkiaMehrfachesBearbeitenLineStyleBase(CMehrfachesBearbeitenOptionLinienStil _ParentOption, PageMehrfachesBearbeiten _ParentPage)
            :base(new CEdge(new CVertex(0,0,0), new CVertex(10,0,0)), _ParentPage.GetUeberschriftLabel())
        {
            m_ParentOption = _ParentOption;
            m_ParentPage = _ParentPage;
        }
        protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // Before each paint, applies the common colour if one is known. Mixed thickness falls
            // back to 1 and mixed style to Durchgezogen.
            m_ParentPage.GetOption<CMehrfachesBearbeitenOptionFarbe>()?.Init(m_CurEdge);
            m_CurEdge.Liniendicke = m_ParentOption.m_CurLiniendicke == null ? 1 : m_ParentOption.m_CurLiniendicke.Value;
            m_CurEdge.m_LinienStyle = m_ParentOption.m_CurLinienStyle == null ? CDashLine.T_DashTyp.Durchgezogen : (CDashLine.T_DashTyp)m_ParentOption.m_CurLinienStyle;
            base.SkiaCtrl_PaintSurface(sender, args);
        }
    }
}
