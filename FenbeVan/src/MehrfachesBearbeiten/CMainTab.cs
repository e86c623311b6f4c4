/*
 * Sets up multi-edit for several graphic objects at once. It has one setup class for each of
 * edges, polygons and vertices, each creating the option objects that suit its type. The Elemente
 * tab works out which materials all selected objects share and applies the user's additions and
 * removals. The Allgemein main tab collects the options' input rows. Options register through
 * AddInput. UpdateLabel refreshes every registered option and the grid. OnUpdateData asks each
 * option to write its values back and reports whether any object changed.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.FrameContent;
using ObbeNex.Pages;
using ObbeNex.Controls;
using FenbeVan.DocView;
using FenbeVan.Pages;

namespace FenbeVan.MehrfachesBearbeiten
{
    /// <summary>
    /// An edge gets colour, line style and material options, each built from the given edge as its
    /// reference object.
    /// </summary>
    public class CMehrfachesBearbeiten_Edge : CMehrfachesBearbeitenBase
    {
        private CEdge m_Edge;

        public CMehrfachesBearbeiten_Edge(CEdge o) : base(o)
        {
            m_Edge = o;
            m_Farbe = new CMehrfachesBearbeitenOptionFarbe_Edge(o);
            m_LinienStil = new CMehrfachesBearbeitenOptionLinienStil(o);
            m_Elemente = new CMehrfachesBearbeitenOptionElemente_Edge(o);
        }
    }

    /// <summary>
    /// A polygon's colour option also gets this setup object, and a polygon style option takes the
    /// place of line style.
    /// </summary>
    public class CMehrfachesBearbeiten_Polygon : CMehrfachesBearbeitenBase
    {
        private CPolygon m_Polygon;

        public CMehrfachesBearbeiten_Polygon(CPolygon o) : base(o)
        {
            m_Polygon = o;
            m_Farbe = new CMehrfachesBearbeitenOptionFarbe_Polygon(o, this);
            m_PolygonStil = new CMehrfachesBearbeitenOptionPolygonStil(o);
            m_Elemente = new CMehrfachesBearbeitenOptionElemente_Polygon(o);
        }
    }

    /// <summary>
    /// Vertices get only colour and material options, with no style option.
    /// </summary>
    public class CMehrfachesBearbeiten_Vertex : CMehrfachesBearbeitenBase
    {
        private CVertex m_Vertex;

        public CMehrfachesBearbeiten_Vertex(CVertex o) : base(o)
        {
            m_Vertex = o;
            m_Farbe = new CMehrfachesBearbeitenOptionFarbe_Vertex(o);
            m_Elemente = new CMehrfachesBearbeitenOptionElemente_Vertex(o);
        }
    }

    public class CTabMehrfachesBearbeiten_Elemente : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab
    {
        private PageMehrfachesBearbeiten m_Parent;

        /// <summary>
        /// Materials found on every selected object, matched by MatEquals. OnUpdateData compares
        /// the user's final selection against this baseline.
        /// </summary>
        private List<XMLElementBaseGrafikObjectMaterial> m_Initial = new List<XMLElementBaseGrafikObjectMaterial>();

        public CTabMehrfachesBearbeiten_Elemente(CBaseGrafikObject RefObject, PageMehrfachesBearbeiten _Parent) : base(_Parent.m_HerstellerDocCache, _Parent, RefObject, new CPolygonSet(), "Elemente")
        {
            m_Parent = _Parent;
        }

        public override CTabHeaderCtrlItem GetTab()
        {
            return base.GetTab();
        }

        /// <summary>
        /// Two materials count as the same when name and manufacturer match ignoring case; no other
        /// field is compared. So "Holz"/"X" equals "HOLZ"/"x".
        /// </summary>
        private static bool MatEquals(XMLElementBaseGrafikObjectMaterial m1, XMLElementBaseGrafikObjectMaterial m2)
        {
            if(CCompare.CompareNoCase(m1.m_XmlName.Value, m2.m_XmlName.Value) != 0)
            {
                return false;
            }
            if(CCompare.CompareNoCase(m1.m_XmlHersteller.Value, m2.m_XmlHersteller.Value) != 0)
            {
                return false;
            }
            return true;
        }
        private static bool MatExists(List<XMLElementBaseGrafikObjectMaterial> lst, XMLElementBaseGrafikObjectMaterial Mat)
        {
            foreach(XMLElementBaseGrafikObjectMaterial m2 in lst)
            {
                if(MatEquals(Mat, m2))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Same test as above, but run against the m_Material of each selected list entry.
        /// </summary>
        private static bool MatExists(List<CListViewElementeEntry_CurSelected> lst, XMLElementBaseGrafikObjectMaterial Mat)
        {
            foreach(CListViewElementeEntry_CurSelected m2 in lst)
            {
                if(MatEquals(Mat, m2.m_Material))
                {
                    return true;
                }
            }
            return false;
        }

        internal void DoneUpdateCurSel()
        {
            SetCurSel(m_Initial);
        }

        /// <summary>
        /// With bFirst, the list's materials are merged in without duplicates. Otherwise, entries
        /// missing from lst are dropped. The loop runs backwards so RemoveAt does not skip the
        /// entry after a removed one. For example, a first call with {A,B} and then a call with
        /// {B,C} leaves {B}.
        /// </summary>
        internal void UpdateCurSel(List<FenbeVan.BasePolygon.XMLElementBaseGrafikObjectMaterial> lst, bool bFirst)
        {
            if (bFirst)
            {
                foreach (XMLElementBaseGrafikObjectMaterial m in lst)
                {
                    if (!MatExists(m_Initial, m))
                    {
                        m_Initial.Add(m);
                    }
                }
            }
            else
            {
                for (int i = m_Initial.Count - 1; i >= 0; i--)
                {
                    XMLElementBaseGrafikObjectMaterial m = m_Initial[i];
                    if (!MatExists(lst, m))
                    {
                        m_Initial.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every matching entry from each object's material list, walking backwards for
        /// safe RemoveAt. The flag is set only when something is removed and is passed by ref, so
        /// the caller collects results across calls.
        /// </summary>
        private void LoescheMaterial(ref bool bChanged, List<CBaseGrafikObject> BaseGrafikObjectArray, XMLElementBaseGrafikObjectMaterial Mat)
        {
            foreach (CBaseGrafikObject ojt in BaseGrafikObjectArray)
            {
                for (int i = ojt.m_MaterialArray.GetList().Count - 1; i >= 0; i--)
                {
                    if (MatEquals(ojt.m_MaterialArray.GetList()[i], Mat))
                    {
                        ojt.m_MaterialArray.GetList().RemoveAt(i);
                        bChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// The flag is set before the loop, as soon as an addition is asked for. The material is
        /// appended only to objects whose list has no equal entry yet.
        /// </summary>
        private void HinzufuegenMaterial(ref bool bChanged, List<CBaseGrafikObject> BaseGrafikObjectArray, XMLElementBaseGrafikObjectMaterial Mat)
        {
            bChanged = true;
            foreach (CBaseGrafikObject ojt in BaseGrafikObjectArray)
            {
                List<XMLElementBaseGrafikObjectMaterial> lst = ojt.m_MaterialArray.GetList();
                if (!MatExists(lst, Mat))
                {
                    lst.Add(Mat);
                }
            }
        }



        /// <summary>
        /// Works in two passes. First, baseline materials the user deselected are removed from all
        /// objects. Then selected materials not in the baseline are added to all objects. Materials
        /// in both sets are left alone, so materials held by only some objects stay. For example,
        /// baseline {A,B} with selection {B,C} removes A and adds C.
        /// </summary>
        internal bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {
            bool bChanged = false;

            foreach (XMLElementBaseGrafikObjectMaterial m in m_Initial)
            {
                if (!MatExists(m_CurSelected, m))
                {
                    LoescheMaterial(ref bChanged, BaseGrafikObjectArray, m);
                }
            }
            foreach (CListViewElementeEntry_CurSelected mm in m_CurSelected)
            {
                XMLElementBaseGrafikObjectMaterial m = mm.m_Material;
                if (!MatExists(m_Initial, m))
                {
                    HinzufuegenMaterial(ref bChanged, BaseGrafikObjectArray, m);
                }
            }
            return bChanged;
        }
    }

    public class CTabMehrfachesBearbeiten_MainTab : CTabHeaderCtrlItem, ITabbedDialogBaseTab, ITabbedDialogBase
    {
        private PageMehrfachesBearbeiten m_Parent;
        protected CGridValueInput m_MainGrid = new CGridValueInput();



        /// <summary>
        /// Options in the order they registered rows. An option that adds several rows, such as
        /// line style with Stärke and Stil, appears once for each row.
        /// </summary>
        List<CMehrfachesBearbeitenOptionBase>
             Options = new List<CMehrfachesBearbeitenOptionBase>();

        public List<string>
            ToDo = new List<string>();

        public CTabMehrfachesBearbeiten_MainTab(PageMehrfachesBearbeiten _Parent) : base("Allgemein", null)
        {
            m_Parent = _Parent;
            m_Content = m_MainGrid;
        }

        /// <summary>
        /// A null option adds the row without registering anything. The grid returns the row helper
        /// that options keep for UpdateCurCtrl.
        /// </summary>
        public CValueInputHelper AddInput(CMehrfachesBearbeitenOptionBase FromOption, string _TitleLabel, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct _ShowInputFct = null, View OtherMainContent = null)
        {
            if(FromOption != null)
            {
                Options.Add(FromOption);
            }
            return m_MainGrid.AddInput(_TitleLabel, GetTextFct, OnClickedFct, _ShowInputFct, OtherMainContent);
        }

        public CTabHeaderCtrlItem GetTab()
        {
            foreach(string s in ToDo)
            {
                AddInput(null, "ToDo", () => { return s; }, () => { m_Parent.ToDo(""); });
            }
            return this;
        }

        /// <summary>
        /// Returns the first registered option that is a T or derives from T, or null when there is
        /// none.
        /// </summary>
        internal T GetOption<T>() where T : CMehrfachesBearbeitenOptionBase
        {
            foreach (CMehrfachesBearbeitenOptionBase o in Options)
            {
                if (o is T)
                {
                    return o as T;
                }
            }
            return null;
        }


        /// <summary>
        /// The tab never blocks closing: it always reports valid data with an empty message.
        /// </summary>
        public bool HasData(out string Fehlermeldung)
        {
            Fehlermeldung = "";
            return true;
        }

        public bool NeedData()
        {
            return false;
        }

        public void UpdateLabel()
        {
            foreach (CMehrfachesBearbeitenOptionBase o in Options)
            {
                o.OnUpdate();
            }
            m_MainGrid.UpdateLabel();
        }

        /// <summary>
        /// Labels are refreshed first, then the page is marked modified so the OK/cancel helper
        /// sees the change.
        /// </summary>
        public void OnChangedNow()
        {
            UpdateLabel();
            m_Parent.m_OkCancelHelper.SetModified(true);
        }

        /// <summary>
        /// There is no short circuit: every option writes back even after an earlier one has
        /// reported a change.
        /// </summary>
        internal bool OnUpdateData(List<CBaseGrafikObject> BaseGrafikObjectArray)
        {
            bool bChanged = false;
            foreach (CMehrfachesBearbeitenOptionBase o in Options)
            {
                if (o.OnUpdateData(BaseGrafikObjectArray))
                {
                    bChanged = true;
                }
            }
            return bChanged;
        }
    }
}
