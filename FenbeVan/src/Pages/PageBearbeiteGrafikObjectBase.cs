/*
 * Provides the edit tabs for polygons, text objects and vertices, a wizard that swaps material
 * entries across several selected graphic objects, and the dialogs that host these tabs. The tabs
 * keep working values (coordinates, colour, hatch style, text) and write them to the edited object
 * only in OnUpdateData. The exchange wizard runs three steps: pick the entries to remove, pick the
 * entries to add, then a preview. When it finishes, it removes matches and appends missing entries
 * on every selected object, then raises the change callback on the main thread. Materials are
 * matched by the static helpers in PageBearbeiteElemZuordnen: manufacturer first, then name, both
 * case-insensitive.
 */
using ObbeNex;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.XMLElement;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using SKCanvasView = SkiaSharp.Views.Forms.SKCanvasView;

namespace FenbeVan.Pages
{
    public class CTabHeaderCtrlItem_BearbeitenPolygon_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab
    {
        readonly CPolygon m_Polygon;
        /// <summary>
        /// Working copy of the polygon's properties. The style preview and the colour and style
        /// pickers change only this copy until OnUpdateData copies it back.
        /// </summary>
        internal CPolygon m_CurPolygon;
        CSkiaPolygonStyle m_SkiaStyle;
        public CTabHeaderCtrlItem_BearbeitenPolygon_MainTab(CTabbedDialogBaseView _Parent, CPolygon _Polygon, CPolygonSet _PolygonSet) : base(_Parent, _Polygon, _PolygonSet)
        {
            m_Polygon = _Polygon;
            m_CurPolygon = new CPolygon();
            m_CurPolygon.CopyEigenschaftenFrom(m_Polygon);
        }

        protected override void AddInput()
        {
            base.AddInput();

            AddCtrlFarbe();
            // The preview is given the same m_CurPolygon instance, so changes to the working copy
            // appear after InvalidateSurface in OnChangedNow. The row's text getter returns an
            // empty string because the preview is the visible content.
            m_SkiaStyle = new CSkiaPolygonStyle(m_CurPolygon, ((PageBaseWithProgress)m_Parent).GetUeberschriftLabel());
            m_MainGrid.AddInput("Stil", () => { return ""; }, OnClickedStyle, null, m_SkiaStyle);
        }

        protected override void OnNeueFarbe(Color clr)
        {
            // Picking a different colour while the style is Keine also switches the style to
            // Schraffur. The check reads m_Foreground before the base call runs.
            if (m_Foreground != clr && m_CurPolygon.Style == T_HatchStyle.Keine)
            {
                m_CurPolygon.Style = T_HatchStyle.Schraffur;
            }
            base.OnNeueFarbe(clr);
        }

        protected override void OnChangedNow()
        {
            base.OnChangedNow();
            // Keeps the working copy's colour in step with m_Foreground before the preview is
            // redrawn.
            m_CurPolygon._ForegroundColor = m_Foreground;
            m_SkiaStyle.InvalidateSurface();
        }

        void OnClickedStyle()
        {
            // The callback receives the chosen style s and colour c. The colour is taken only when
            // s is not Keine, so choosing Keine keeps the previous colour.
            m_SkiaStyle.OnClickedStyle(m_Parent, m_Foreground, (s, c) =>
            {
                m_CurPolygon.Style = s;
                if (s != T_HatchStyle.Keine)
                {
                    m_CurPolygon._ForegroundColor = m_Foreground = c;
                }
                OnChanged();
            });
        }

        /// <summary>
        /// Used when applying colour and style to many objects. Objects that are not polygons are
        /// skipped without error.
        /// </summary>
        public override void OnUpdateDataNurFarbeStil(CBaseGrafikObject o)
        {
            if (o is CPolygon)
            {
                OnUpdateDataNurFarbeStil(o as CPolygon);
            }
        }

        void OnUpdateDataNurFarbeStil(CPolygon p)
        {
            // Copies only the style and colour, never geometry. This lets one tab's values be
            // applied to each selected polygon in turn.
            p.Style = m_CurPolygon.Style;
            p._ForegroundColor = m_CurPolygon._ForegroundColor;
        }


        /// <summary>
        /// In the single-object path, the base data is written first and then the working style and
        /// colour go to the original polygon.
        /// </summary>
        public override void OnUpdateData()
        {
            base.OnUpdateData();

            OnUpdateDataNurFarbeStil(m_Polygon);
        }
    }

    public class CTabHeaderCtrlItem_BearbeitenTextObject_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab
    {
        readonly CTextObject m_TextObject;
        /// <summary>
        /// Working coordinates taken from the text object at construction. They reach the object
        /// only in OnUpdateData, after the base data is written.
        /// </summary>
        double x;
        double y;
        public CTabHeaderCtrlItem_BearbeitenTextObject_MainTab(CTabbedDialogBaseView _Parent, CTextObject _TextObject, CPolygonSet _PolygonSet) : base(_Parent, _TextObject, _PolygonSet)
        {
            m_TextObject = _TextObject;
            x = m_TextObject.x;
            y = m_TextObject.y;

        }

        protected override void AddInput()
        {
            base.AddInput();
            AddXY(() => { return x; }, (v) => { x = v; }, () => { return y; }, (v) => { y = v; });
        }

        public override void OnUpdateData()
        {
            base.OnUpdateData();

            m_TextObject.x = x;
            m_TextObject.y = y;
        }
    }

    public class CTabHeaderCtrlItem_BearbeitenVertex_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab
    {
        readonly CVertex m_Vertex;
        /// <summary>
        /// Working vertex coordinates. As in the text-object tab, they are written back only in
        /// OnUpdateData.
        /// </summary>
        double x;
        double y;
        public CTabHeaderCtrlItem_BearbeitenVertex_MainTab(CTabbedDialogBaseView _Parent, CVertex _Vertex, CPolygonSet _PolygonSet) : base(_Parent, _Vertex, _PolygonSet)
        {
            m_Vertex = _Vertex;
            x = m_Vertex.x;
            y = m_Vertex.y;

        }

        protected override void AddInput()
        {
            base.AddInput();
            AddXY(() => { return x; }, (v) => { x = v; }, () => { return y; }, (v) => { y = v; });
            AddCtrlFarbe();
        }

        public override void OnUpdateDataNurFarbeStil(CBaseGrafikObject o)
        {
            if (o is CVertex)
            {
                OnUpdateDataNurFarbeStil(o as CVertex);
            }
        }
        /// <summary>
        /// Unlike the polygon tab, there is no working copy: the current m_Foreground is assigned
        /// directly to each vertex passed in.
        /// </summary>
        void OnUpdateDataNurFarbeStil(CVertex v)
        {
            v._ForegroundColor = m_Foreground;
        }
        public override void OnUpdateData()
        {
            base.OnUpdateData();

            m_Vertex.x = x;
            m_Vertex.y = y;
        }
    }

    public class CTabHeaderCtrlItem_BearbeiteText : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab
    {
        readonly CTextObject m_TextObject;
        readonly Editor m_Entry;
        /// <summary>
        /// Text-only tab. The editor starts with the object's current text, and every text change
        /// marks the parent dialog as modified.
        /// </summary>
        public CTabHeaderCtrlItem_BearbeiteText(CTabbedDialogBaseView _Parent, CTextObject _TextObject, CPolygonSet _PolygonSet) : base(_Parent, _TextObject, _PolygonSet, "Text", null)
        {
            m_TextObject = _TextObject;

            m_Entry = CCommon.CreateEditor(_TextObject.m_Text);
            m_Entry.TextChanged += delegate (object o, TextChangedEventArgs a)
            {
                m_Parent.m_OkCancelHelper.SetModified(true);
            };
        }

        public override View GetFocusViewOnAppearing()
        {
            return m_Entry;
        }

        /// <summary>
        /// Every input is accepted, including empty text, so the error message is always empty.
        /// </summary>
        public override bool HasData(out string Fehlermeldung)
        {
            Fehlermeldung = "";
            return true;
        }
        /// <summary>
        /// Writes only the editor text. base.OnUpdateData is not called.
        /// </summary>
        public override void OnUpdateData()
        {
            m_TextObject.m_Text = m_Entry.Text;
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            //Auslassen
        }

        public override void AddTabContent(StackLayout m_Main)
        {
            m_Main.Children.Add(m_Entry);
        }
    }

    /// <summary>
    /// Lists the materials to be exchanged, collapsed into one entry per distinct manufacturer and
    /// name pair, with a header flag where the manufacturer changes.
    /// </summary>
    class CTabSrcSelElem : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab
    {
        readonly List<XMLElementBaseGrafikObjectMaterial> m_MatArray;
        public CTabSrcSelElem(CHerstellerDocCache _HerstellerDocCache, CTabbedDialogBaseView _Parent, List<XMLElementBaseGrafikObjectMaterial> _MatArray, CBaseGrafikObject _Selected, CPolygonSet _PolygonSet) : base(_HerstellerDocCache, _Parent, _Selected, _PolygonSet, "auszutauschendes Element")
        {
            // The materials are copied before sorting, so the caller's list keeps its order.
            m_MatArray = new List<XMLElementBaseGrafikObjectMaterial>();
            m_MatArray.AddRange(_MatArray);
            // Collapsing duplicates below works only on this sorted order, because each item is
            // compared with its predecessor alone. Example: (A,x),(A,x),(A,y),(B,x) yields x with
            // header A, y without a header, and x with header B.
            m_MatArray.Sort((lhs, rhs) => { return PageBearbeiteElemZuordnen.CompareMat(lhs, rhs); });
            // Clears any preselection, so the wizard starts with nothing marked for removal.
            m_CurSelected.Clear();
            m_ListViewPlainList = new CFrameContent_ListView_Elemente_PlainList(this, "");
            m_PlainList.Clear();
            for (int i = 0; i < m_MatArray.Count; i++)
            {
                XMLElementBaseGrafikObjectMaterial item = m_MatArray[i];
                XMLElementBaseGrafikObjectMaterial prev = i > 0 ? m_MatArray[i - 1] : null;
                // The first item always gets a header. Because of short-circuit evaluation, prev
                // is dereferenced on the next line only when it is non-null.
                bool bHeaderHersteller = prev == null || CCompare.CompareNoCase(prev.m_XmlHersteller.Value, item.m_XmlHersteller.Value) != 0;
                if (bHeaderHersteller || CCompare.CompareNoCase(prev.m_XmlName.Value, item.m_XmlName.Value) != 0)
                {
                    // The list entry carries only the name. The manufacturer is passed separately
                    // as the header text.
                    XMLElementBaseHerstellerMaterial m = new XMLElementBaseHerstellerMaterial();
                    m.m_XmlName.Value = item.m_XmlName.Value;
                    AddToPlainList(m, bHeaderHersteller, item.m_XmlHersteller.Value);
                }
            }
        }

        protected override void GetFrameContentList(List<CFrameContent> content)
        {
            content.Add(m_ListViewPlainList);
        }
        /// <summary>
        /// Nothing is written here. The wizard reads m_CurSelected directly when it finishes.
        /// </summary>
        public override void OnUpdateData()
        {
            //nichts machen
        }
    }

    /// <summary>
    /// Dialog host with no tabs of its own. It serves as the parent for tabs that are shown inside
    /// wizard steps instead of a tabbed dialog.
    /// </summary>
    class CHelperTabbedDialogBaseView : CTabbedDialogBaseView
    {
        public CHelperTabbedDialogBaseView() : base(new CEmptyDocument())
        { }
        protected override ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array)
        {
            return null;
        }
    }


    class CTabAssistentSchrittBase : CAssistentSchritt
    {
        readonly CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab m_Tab;
        public CTabAssistentSchrittBase(CAssistentMainPage _Parent, CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _Tab) : base(_Parent, _Tab.m_Title)
        {
            m_Tab = _Tab;
        }

        /// <summary>
        /// Runs the tab's first-entry initialization when m_bFirstEnterPage is set, then places the
        /// tab's content into the step.
        /// </summary>
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            if (m_Tab.m_bFirstEnterPage)
            {
                m_Tab.OnFirstEnterPage();
            }
            m_Tab.AddTabContent(Parent);
        }

        /// <summary>
        /// Leaving the step is blocked with the tab's error message whenever HasData reports
        /// missing data.
        /// </summary>
        public override Task<CSuccessResult> CanLeave()
        {
            if (m_Tab.HasData(out string Fehlermeldung))
            {
                return Task.FromResult(CSuccessResult.OK());
            }
            return Task.FromResult(CSuccessResult.Fehler(Fehlermeldung));
        }
    }
    class CAssistentSchrittAustauschLast : CAssistentSchritt
    {
        readonly PageBearbeiteElemAustauschen m_ParentPage;
        public CAssistentSchrittAustauschLast(PageBearbeiteElemAustauschen _Parent) : base(_Parent, "Vorschau")
        {
            m_ParentPage = _Parent;
        }

        /// <summary>
        /// Picks one of four summary texts depending on whether the remove selection and the add
        /// selection are each empty, then lists both selections.
        /// </summary>
        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            bool bHatSrc = m_ParentPage.m_TabSrcSelElem.m_CurSelected.Count > 0;
            bool bHatDest = m_ParentPage.m_ElementeTab.m_CurSelected.Count > 0;
            Parent.Children.Add(CCommon.CreateLabel("Überblick"));
            Parent.Children.Add(CCommon.CreateTextLabel(" "));
            if (!bHatSrc && !bHatDest)
            {
                Parent.Children.Add(CCommon.CreateTextLabel("Weder alte Einträge zum Löschen noch neue Einträge zum Hinzufügen gewählt.\nEs wird keine Aktion durchgeführt."));
            }
            else if (!bHatSrc && bHatDest)
            {
                Parent.Children.Add(CCommon.CreateTextLabel("Keine alten Einträge zum Löschen markiert.\nEs werden nur neue Einträge hinzufügt."));
            }
            else if (bHatSrc && !bHatDest)
            {
                Parent.Children.Add(CCommon.CreateTextLabel("Nur alte und keine neuen Einträge zum Löschen markiert.\nEs werden nur die Einträge gelöscht."));
            }
            else
            {
                Parent.Children.Add(CCommon.CreateTextLabel("Es werden alte Einträge gelöscht und neuen" + "Einträge hinzugefügt."));
            }
            Parent.Children.Add(CCommon.CreateTextLabel(" "));
            AddListe(Parent, "gewählte zu löschende Elemente", m_ParentPage.m_TabSrcSelElem.m_CurSelected);
            Parent.Children.Add(CCommon.CreateTextLabel(" "));
            AddListe(Parent, "hinzugefürt wird", m_ParentPage.m_ElementeTab.m_CurSelected);
        }

        void AddListe(StackLayout parent, string v, List<CListViewElementeEntry_CurSelected> CurSelected)
        {
            parent.Children.Add(CCommon.CreateLabel(v));
            // An empty selection is shown as a zero-count line instead of an empty list.
            if (CurSelected.Count == 0)
            {
                parent.Children.Add(CCommon.CreateTextLabel("0 Einträge ausgewählt."));
                return;
            }
            foreach (var i in CurSelected)
            {
                parent.Children.Add(CCommon.CreateTextLabel(i.m_Text));
            }
        }
    }
    /// <summary>
    /// Wizard that replaces material entries on every object in m_Selected. Both selection tabs are
    /// built from the first selected object.
    /// </summary>
    public class PageBearbeiteElemAustauschen : CAssistentMainPage
    {
        internal CTabSrcSelElem m_TabSrcSelElem;
        internal CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab m_ElementeTab;
        readonly List<XMLElementBaseGrafikObjectMaterial> m_MatArray;
        readonly CHerstellerDocCache m_HerstellerDocCache;
        CHelperTabbedDialogBaseView m_HelperTabbedDialogBaseView = new CHelperTabbedDialogBaseView();
        readonly List<CBaseGrafikObject> m_Selected;
        readonly CPolygonSet m_PolygonSet;
        readonly Action m_OnChanged;

        public PageBearbeiteElemAustauschen(CHerstellerDocCache _HerstellerDocCache, List<CBaseGrafikObject> _Selected, List<XMLElementBaseGrafikObjectMaterial> _MatArray, CPolygonSet _PolygonSet, Action _OnChanged)
        {
            m_MatArray = _MatArray;
            m_HerstellerDocCache = _HerstellerDocCache;
            m_Selected = _Selected;
            m_PolygonSet = _PolygonSet;
            m_OnChanged = _OnChanged;
            // m_Selected must contain at least one object, because index 0 is read here and on the
            // next line.
            m_TabSrcSelElem = new CTabSrcSelElem(m_HerstellerDocCache,m_HelperTabbedDialogBaseView, m_MatArray, m_Selected[0],m_PolygonSet);
            m_ElementeTab = m_Selected[0].CreateElementeBearbeitenTab(m_HerstellerDocCache, m_HelperTabbedDialogBaseView, m_PolygonSet);
            // The add selection starts empty, so nothing is added unless the user picks entries.
            m_ElementeTab.m_CurSelected.Clear();
            // The order of these adds sets the step order. The last step reads the selections from
            // both tabs.
            m_Schritte.Add(new CTabAssistentSchrittBase(this, m_TabSrcSelElem));
            m_Schritte.Add(new CTabAssistentSchrittBase(this, m_ElementeTab));
            m_Schritte.Add(new CAssistentSchrittAustauschLast(this));
        }

        /// <summary>
        /// Removal runs before addition for each object, so a material chosen in both lists is
        /// removed and then appended again. Example: [(A,x),(B,y)] with remove (A,x) and add
        /// (B,y),(C,z) becomes [(B,y),(C,z)].
        /// </summary>
        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            bool bModified = false;
            foreach (var o in m_Selected)
            {
                foreach (var srcSel in m_TabSrcSelElem.m_CurSelected)
                {
                    // Iterates backwards so RemoveAt does not shift entries that have not been
                    // visited yet. Every matching entry is removed, including duplicates.
                    for (int i = o.m_MaterialArray.GetList().Count - 1; i >= 0; i--)
                    {
                        if (PageBearbeiteElemZuordnen.IsEqualMat(o.m_MaterialArray.GetList()[i], srcSel.m_Material))
                        {
                            bModified = true;
                            o.m_MaterialArray.GetList().RemoveAt(i);
                        }
                    }
                }
                foreach (var destSel in m_ElementeTab.m_CurSelected)
                {
                    if (!PageBearbeiteElemZuordnen.HasMaterial(destSel.m_Material, o.m_MaterialArray.GetList()))
                    {
                        bModified = true;
                        // The same material instance from the selection is appended to each object
                        // that lacks it.
                        o.m_MaterialArray.GetList().Add(destSel.m_Material);
                    }
                }
            }
            // The change callback runs only if some list actually changed, and it is posted to the
            // main thread.
            if (bModified)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    m_OnChanged?.Invoke();
                });
            }
            return CSuccessResult.OK();
        }
    }


    public class PageBearbeiteElemZuordnen : PageBearbeiteMultiSelBase
    {
        CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab m_ElementeTab;
        public PageBearbeiteElemZuordnen(CHerstellerDocCache _HerstellerDocCache, List<CBaseGrafikObject> _Selected, CPolygonSet _PolygonSet, Action _OnChanged) : base(_HerstellerDocCache, _Selected, _PolygonSet, _OnChanged)
        {
        }
        /// <summary>
        /// Orders materials by manufacturer, then by name, both case-insensitive. A result of 0
        /// means the pair counts as the same material everywhere in this file.
        /// </summary>
        public static int CompareMat(XMLElementBaseGrafikObjectMaterial Item1, XMLElementBaseGrafikObjectMaterial Item2)
        {
            int nRet = CCompare.CompareNoCase(Item1.m_XmlHersteller.Value, Item2.m_XmlHersteller.Value);
            if (nRet != 0)
            {
                return nRet;
            }
            nRet = CCompare.CompareNoCase(Item1.m_XmlName.Value, Item2.m_XmlName.Value);
            if (nRet != 0)
            {
                return nRet;
            }
            return 0;
        }
        public static bool IsEqualMat(XMLElementBaseGrafikObjectMaterial Item1, XMLElementBaseGrafikObjectMaterial Item2)
        {
            return CompareMat(Item1, Item2) == 0;
        }
        /// <summary>
        /// Linear search using IsEqualMat. It returns false for an empty list.
        /// </summary>
        public static bool HasMaterial(XMLElementBaseGrafikObjectMaterial Item, List<XMLElementBaseGrafikObjectMaterial> Array)
        {
            foreach (XMLElementBaseGrafikObjectMaterial i in Array)
            {
                if (IsEqualMat(i, Item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the element tab to each selected object without dropping existing materials. The
        /// old list is snapshotted first, and afterwards any old entry missing by manufacturer and
        /// name is appended again.
        /// </summary>
        protected override void OnUpdateObjectData(CBaseGrafikObject o, CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab Tab)
        {
            List<XMLElementBaseGrafikObjectMaterial> ArrayAlt = new List<XMLElementBaseGrafikObjectMaterial>();
            ArrayAlt.AddRange(o.m_MaterialArray.GetList());
            // The same tab instance is retargeted to each object in turn before it writes its
            // data.
            Tab.m_Selected = o;
            Tab.OnUpdateData();
            if (Tab == m_ElementeTab)
            {
                foreach (var i in ArrayAlt)
                {
                    if (!HasMaterial(i, o.m_MaterialArray.GetList()))
                    {
                        o.m_MaterialArray.GetList().Add(i);
                    }
                }
            }
        }

        protected override void AddBearbeitenTabs()
        {
            // The tab is created from the first selected object and remembered, so
            // OnUpdateObjectData can tell which tab is being applied.
            Tabs.Add(m_ElementeTab = m_Selected[0].CreateElementeBearbeitenTab(m_HerstellerDocCache, this, m_PolygonSet));
            m_ElementeTab.m_CurSelected.Clear();
        }
    }
    /// <summary>
    /// Multi-selection page that changes only colour and style. Each selected object receives the
    /// values through OnUpdateDataNurFarbeStil, and the type-specific overrides ignore objects of
    /// other types.
    /// </summary>
    public class PageBearbeiteFarbeStil : PageBearbeiteMultiSelBase
    {
        public PageBearbeiteFarbeStil(CHerstellerDocCache _HerstellerDocCache, List<CBaseGrafikObject> _Selected, CPolygonSet _PolygonSet, Action _OnChanged) : base(_HerstellerDocCache, _Selected, _PolygonSet, _OnChanged)
        {
        }

        protected override void AddBearbeitenTabs()
        {
            var t = m_Selected[0].CreateMainBearbeitenTab(this, m_PolygonSet);
            t.m_bNurFarbeStil = true;
            Tabs.Add(t);
        }
        protected override void OnUpdateObjectData(CBaseGrafikObject o, CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab Tab)
        {
            Tab.OnUpdateDataNurFarbeStil(o);
        }
    }

    public class PageBearbeiteGrafikObjectBase : CTabbedDialogBaseView
    {
        readonly CHerstellerDocCache m_HerstellerDocCache;
        readonly CBaseGrafikObject m_Selected;
        readonly CPolygonSet m_PolygonSet;
        /// <summary>
        /// The callback is subscribed only when non-null. Invocation uses the null-conditional
        /// operator, so a missing callback is simply not called.
        /// </summary>
        event Action m_OnChanged;


        /// <summary>
        /// Tabs are built once and kept, so the edited state of each tab instance survives repeated
        /// calls to AddTabs.
        /// </summary>
        List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab> Tabs = new List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab>();
        public PageBearbeiteGrafikObjectBase(CHerstellerDocCache _HerstellerDocCache, CBaseGrafikObject _Selected, CPolygonSet _PolygonSet, Action _OnChanged) : base(new CEmptyDocument())
        {
            m_HerstellerDocCache = _HerstellerDocCache;
            if (_OnChanged != null)
            {
                m_OnChanged += _OnChanged;
            }
            m_Selected = _Selected;
            m_PolygonSet = _PolygonSet;
        }

        protected override ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array)
        {
            // The selected object fills the list only on the first call. Later calls add the same
            // instances to the dialog again.
            if (Tabs.Count == 0)
            {
                m_Selected.AddBearbeitenTabs(m_HerstellerDocCache, this, m_PolygonSet, Tabs);
            }
            foreach (var i in Tabs)
            {
                Array.Add(i);
            }
            return null;
        }

        /// <summary>
        /// Nothing is written when base validation fails. Otherwise each tab writes its values in
        /// list order, and then the change callback runs once.
        /// </summary>
        protected override async Task<CSuccessResult> OnUpdateData()
        {
            var sRet = await base.OnUpdateData();
            if (!CSuccessResult.Success(sRet))
            {
                return sRet;
            }

            foreach (var i in Tabs)
            {
                i.OnUpdateData();
            }


            m_OnChanged?.Invoke();

            return sRet;
        }

    }

}
