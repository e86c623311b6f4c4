/*
 * Edits the list of materials attached to a graphic object, in one of two modes chosen by the
 * document cache. Resource-backed caches get one flat list with a header row per maker document,
 * where a tap toggles selection. Otherwise a selected-materials list sits beside a browsable
 * virtual tree built by CVerfuegbarItem_RootDir from maker, group and tree-parent names. In the
 * tree, tapping a directory navigates, tapping a file adds a material, and searches rebuild the
 * current directory's listing on a background task. Selections stay in m_CurSelected until
 * OnUpdateData copies them back to the object.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.XMLElement;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    /// <summary>
    /// List frame for the tree mode's available elements: it puts a search bar above the base list
    /// and forwards taps to the owning tab.
    /// </summary>
    class CFrameContent_ListView_Elemente_Verfuegbar : CFrameContent_ListView_Elemente_BaseData<CListViewElementeEntry_Verfuegbar>
    {
        /// <summary>
        /// Created on first access of m_SuchenContainer; its callback starts a new search in the
        /// owning tab.
        /// </summary>
        private ObbeNex.Controls.CSuchenContainer _SuchenContainer = null;
        public ObbeNex.Controls.CSuchenContainer m_SuchenContainer
        {
            get
            {
                if(_SuchenContainer==null)
                {
                    _SuchenContainer = new ObbeNex.Controls.CSuchenContainer(
                        () => { m_ElementeTab.StarteSucheVerfuegbar(); }
                        );
                }
                return _SuchenContainer;
            }
        }
        public CFrameContent_ListView_Elemente_Verfuegbar(CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _ElementeTab, string _FrameTitle)
            : base(_ElementeTab,
                  _FrameTitle,
                  CListViewElementeEntry_Verfuegbar.CreateDataTemplate())
        {
        }

        /// <summary>
        /// Stacks the search bar vertically above the list content built by the base class, both
        /// filling the available space.
        /// </summary>
        protected override View CreateContent()
        {
            var PanelMaster = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            PanelMaster.Children.Add(m_SuchenContainer.GetMainView());
            PanelMaster.Children.Add(base.CreateContent());
            return PanelMaster;
        }
        /// <summary>
        /// Returns the tab's field at call time rather than a cached list. This matters because
        /// StarteSucheVerfuegbar replaces the list instance instead of refilling it.
        /// </summary>
        protected override List<CListViewElementeEntry_Verfuegbar> GetGesamtArray()
        {
            return m_ElementeTab.m_Verfuegbar;
        }

        /// <summary>
        /// All selection logic, both directory navigation and adding materials, lives in the tab.
        /// </summary>
        protected override void OnItemSelected(CListViewElementeEntry_Verfuegbar Item)
        {
            m_ElementeTab.OnItemSelected(Item);
        }
    }

    /// <summary>
    /// Common base for tree nodes: a display name, name-based search matching and an ordering used
    /// to keep sibling lists sorted.
    /// </summary>
    abstract class CVerfuegbarBaseItem
    {
        #region Compare
        /// <summary>
        /// One shared comparer, created lazily; it calls the virtual Compare, so directory nodes
        /// also apply their flag ordering.
        /// </summary>
        private static CCompare_Name _Compare_Name=null;
        internal static CCompare_Name m_Compare_Name
        {
            get
            {
                if (_Compare_Name == null)
                {
                    _Compare_Name = new CCompare_Name();
                }
                return _Compare_Name;
            }
        }
        internal class CCompare_Name : IComparer<CVerfuegbarBaseItem>
        {
            public int Compare(CVerfuegbarBaseItem x, CVerfuegbarBaseItem y)
            {
                return x.Compare(y);
            }
        }
        #endregion
        public string m_DisplayName;

        public abstract bool IsDirectory();

        /// <summary>
        /// Passes the display name and search term to CCommon.Contains; directories hide this with
        /// a recursive version.
        /// </summary>
        public bool Match(string Suchbegriff)
        {
            return CCommon.Contains(m_DisplayName, Suchbegriff);
        }
        /// <summary>
        /// Orders by CCompare.CompareNoCase on display names; a result of 0 is what BinarySearch
        /// treats as a hit.
        /// </summary>
        public virtual int Compare(CVerfuegbarBaseItem Other)
        {
            int iCmpName = CCompare.CompareNoCase(m_DisplayName, Other.m_DisplayName);
            if (iCmpName != 0) return iCmpName;
            return 0;
        }

    }
    /// <summary>
    /// Leaf node wrapping one maker element and the document it came from; its display name is the
    /// element's name.
    /// </summary>
    class CVerfuegbarItem_VirtualFile : CVerfuegbarBaseItem
    {
        XMLElementBaseHerstellerMaterial m_Element;
        CHerstellerDoc m_HerstellerDoc;
        public CVerfuegbarItem_VirtualFile(CHerstellerDoc _HerstellerDoc, XMLElementBaseHerstellerMaterial _Element)
        {
            m_Element = _Element;
            m_HerstellerDoc = _HerstellerDoc;
            m_DisplayName = m_Element.m_XmlName.Value;
        }
        public override bool IsDirectory()
        {
            return false;
        }
        /// <summary>
        /// Adds exactly one list entry carrying the document and element, so selecting it can
        /// create a material.
        /// </summary>
        public void BuildList(List<CListViewElementeEntry_Verfuegbar> Array)
        {
            Array.Add(new CListViewElementeEntry_Verfuegbar(m_HerstellerDoc, m_Element, "", this));
        }
    }

    /// <summary>
    /// Directory node holding sorted subdirectories and files. Only its direct children are listed,
    /// but a child directory is shown when anything below it matches the search.
    /// </summary>
    class CVerfuegbarItem_VirtualDirectory : CVerfuegbarBaseItem
    {
        /// <summary>
        /// Ordering flag, set from IstVordefiniert for maker directories and false otherwise; it
        /// takes part in both sorting and lookup.
        /// </summary>
        internal bool m_bZusatzFlagForCompare;
        /// <summary>
        /// Shared ".." sentinel; OnItemSelected recognises the up entry by reference equality with
        /// this instance, so it must not be replaced or copied.
        /// </summary>
        internal static CVerfuegbarItem_VirtualDirectory m_DirUp=new CVerfuegbarItem_VirtualDirectory("..", false);
        internal List<CVerfuegbarItem_VirtualDirectory> m_SubDir = new List<CVerfuegbarItem_VirtualDirectory>();
        internal List<CVerfuegbarItem_VirtualFile> m_SubFiles = new List<CVerfuegbarItem_VirtualFile>();

        public CVerfuegbarItem_VirtualDirectory(string _Name, bool _bZusatzFlagForCompare)
        {
            m_DisplayName = _Name;
            m_bZusatzFlagForCompare = _bZusatzFlagForCompare;
        }
        /// <summary>
        /// Between two directories the flag is compared first and the result negated, reversing
        /// CCompare.Compare's order on the flag. The name decides only when the flags are equal or
        /// Other is a file.
        /// </summary>
        public override int Compare(CVerfuegbarBaseItem Other)
        {
            if(Other is CVerfuegbarItem_VirtualDirectory)
            {
                var ParseOther = Other as CVerfuegbarItem_VirtualDirectory;
                var Cmp = CCompare.Compare(m_bZusatzFlagForCompare, ParseOther.m_bZusatzFlagForCompare);
                if (Cmp != 0) return -Cmp;
            }
            return base.Compare(Other);
        }
        public override bool IsDirectory()
        {
            return true;
        }
        /// <summary>
        /// Looks up a child by name and flag in the sorted m_SubDir and inserts a new one at the
        /// sorted position when it is absent. Because the flag is part of the comparison, a name
        /// with flag true and the same name with flag false yield two separate directories.
        /// </summary>
        public CVerfuegbarItem_VirtualDirectory GetOrCreateSubDir(string Name, bool bZusatzFlagForCompare = false)
        {
            var TmpNew = new CVerfuegbarItem_VirtualDirectory(Name, bZusatzFlagForCompare);

            var iPos=m_SubDir.BinarySearch(TmpNew, m_Compare_Name);
            if(iPos<0)
            {
                // BinarySearch returns the bitwise complement of the insertion point when nothing
                // matches. For example, -3 becomes 2, so inserting there keeps m_SubDir sorted for
                // later searches.
                iPos = ~iPos;
                m_SubDir.Insert(iPos, TmpNew);
            }
            else
            {
                TmpNew = m_SubDir[iPos];
            }
            return TmpNew;
        }

        /// <summary>
        /// Hides the base Match rather than overriding it, so calls through a CVerfuegbarBaseItem
        /// reference test only the name. Here a directory matches if its own name or any directory
        /// or file anywhere below it matches; the check is depth-first and stops at the first hit.
        /// </summary>
        new public bool Match(string Suchbegriff)
        {
            if(base.Match(Suchbegriff))
            {
                return true;
            }
            foreach(var Dir in m_SubDir)
            {
                if(Dir.Match(Suchbegriff))
                {
                    return true;
                }
            }
            foreach(var f in m_SubFiles)
            {
                if(f.Match(Suchbegriff))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Virtual so the root can leave out the ".." entry.
        /// </summary>
        virtual protected void InsertUpDir(List<CListViewElementeEntry_Verfuegbar> Array)
        {
            // Directory entries carry no document or element; the node reference is what
            // OnItemSelected inspects.
            Array.Add(new CListViewElementeEntry_Verfuegbar(null, null, m_DirUp.m_DisplayName, m_DirUp));
        }
        /// <summary>
        /// Appends to the caller's list without clearing it: first the up entry, then matching
        /// subdirectories, then matching files, with each group in its sorted order.
        /// </summary>
        public void BuildList(List<CListViewElementeEntry_Verfuegbar> Array, string Suchbegriff)
        {
            InsertUpDir(Array);
            foreach (var Dir in m_SubDir)
            {
                if (Dir.Match(Suchbegriff))
                {
                    Array.Add(new CListViewElementeEntry_Verfuegbar(null, null, Dir.m_DisplayName, Dir));
                }
            }
            foreach (var f in m_SubFiles)
            {
                if (f.Match(Suchbegriff))
                {
                    f.BuildList(Array);
                }
            }
        }
    }

    /// <summary>
    /// Root of the tree, built once from a document cache; its children are one directory per maker
    /// document.
    /// </summary>
    class CVerfuegbarItem_RootDir : CVerfuegbarItem_VirtualDirectory
    {
        public CVerfuegbarItem_RootDir(CBaseGrafikObject BaseGrafikObject, CHerstellerDocCache HerstellerDocCache)
            :base("",false)
        {
            // Skips documents marked as helper libraries and elements marked as helper elements. A
            // maker directory is created inside the element loop, so a document with no listable
            // element gets no directory.
            foreach (var HerstellerDoc in HerstellerDocCache)
            {
                if (!HerstellerDoc.m_Daten.m_XmlHilfsBibliothek.Value)
                {
                    var lstElemente = BaseGrafikObject.GetVerfuegbareElemente(HerstellerDoc.m_Daten);
                    if (lstElemente != null)
                    {
                        foreach (var Element in lstElemente)
                        {
                            if (!Element.m_XmlHilfsElem.Value)
                            {
                                // The path is maker, then group, then tree-parent, then element,
                                // with the group and tree-parent levels used only when their names
                                // are non-empty. For example, file "A.xml" with group "G" and
                                // parent "P" gives A, G, P, then the element. The maker
                                // directory's name drops the extension.
                                var VirtualDirHersteller = GetOrCreateSubDir(CFileHelper.GetFilenameWithoutExtension(HerstellerDoc.m_Filename), HerstellerDoc.IstVordefiniert());
                                var VirtualDir = VirtualDirHersteller;
                                if (!string.IsNullOrEmpty(Element.m_XmlGruppe.Value))
                                {
                                    VirtualDir = VirtualDirHersteller.GetOrCreateSubDir(Element.m_XmlGruppe.Value);
                                }
                                var VirtualDirParent = VirtualDir;
                                if (!string.IsNullOrEmpty(Element.m_XmlZusatzTreeParentName.Value))
                                {
                                    VirtualDirParent = VirtualDir.GetOrCreateSubDir(Element.m_XmlZusatzTreeParentName.Value);
                                }
                                CVerfuegbarItem_VirtualFile newElement = new CVerfuegbarItem_VirtualFile(HerstellerDoc, Element);
                                // Unlike directories, files are not deduplicated. On a name match
                                // the new file is inserted at the found index, ahead of the file
                                // there; otherwise it goes in at the complemented insertion point.
                                var iPos = VirtualDirParent.m_SubFiles.BinarySearch(newElement, m_Compare_Name);
                                if (iPos < 0)
                                {
                                    iPos = ~iPos;
                                }
                                VirtualDirParent.m_SubFiles.Insert(iPos, newElement);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The root is the top of navigation, so its list starts directly with its children.
        /// </summary>
        protected override void InsertUpDir(List<CListViewElementeEntry_Verfuegbar> Array)
        {
            // keine UpDir...
        }
    }


    /// <summary>
    /// Tab controller; owns the selection state, the frames for whichever mode is active, and the
    /// tree mode's navigation and search state.
    /// </summary>
    public class CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab
    {
        /// <summary>
        /// Working copy of the object's materials, written back only by OnUpdateData.
        /// </summary>
        public List<CListViewElementeEntry_CurSelected> m_CurSelected = new List<CListViewElementeEntry_CurSelected>();
        CFrameContent_ListView_Elemente_CurSelected m_ListViewCurSelected = null;

        internal List<CListViewElementeEntry_Verfuegbar> m_Verfuegbar=new List<CListViewElementeEntry_Verfuegbar>();
        CFrameContent_ListView_Elemente_Verfuegbar m_ListViewVerfuegbar = null;
        /// <summary>
        /// m_CurDir is the directory currently listed; m_DirStack holds the directories entered
        /// before it, most recent last, for going back up.
        /// </summary>
        CVerfuegbarItem_RootDir m_RootDir = null;
        CVerfuegbarItem_VirtualDirectory m_CurDir = null;
        List<CVerfuegbarItem_VirtualDirectory> m_DirStack = new List<CVerfuegbarItem_VirtualDirectory>();
        /// <summary>
        /// Source for the most recent search; replacing it cancels the search it belonged to.
        /// </summary>
        private System.Threading.CancellationTokenSource cancelTokenSource;
        string m_Suchbegriff = "";

        internal List<CListViewElementeEntry_PlainList> m_PlainList = new List<CListViewElementeEntry_PlainList>();
        protected CFrameContent_ListView_Elemente_PlainList m_ListViewPlainList = null;

        public CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab(CHerstellerDocCache HerstellerDocCache, ObbeNex.Pages.CTabbedDialogBaseView _Parent, CBaseGrafikObject _Selected, CPolygonSet _PolygonSet, string _Title = "Elemente")
            :base(_Parent, _Selected, _PolygonSet, _Title)
        {
            m_bUseScrollViewAsParent = false;
            // Seeds the working selection in both modes.
            SetCurSel(m_Selected.m_MaterialArray.GetList());
            // Resource-backed caches get the flat list. A non-null m_ListViewPlainList is what
            // later marks this mode, and the tree fields stay null.
            if(HerstellerDocCache.m_bIsInternalFromResource)
            {
                m_ListViewPlainList = new CFrameContent_ListView_Elemente_PlainList(this, "");

                foreach (var HerstellerDoc in HerstellerDocCache)
                {
                    if(!HerstellerDoc.m_Daten.m_XmlHilfsBibliothek.Value)
                    {
                        var lstElemente = m_Selected.GetVerfuegbareElemente(HerstellerDoc.m_Daten);
                        if (lstElemente != null)
                        {
                            // Flags the first element of each document so AddToPlainList can put a
                            // header row before it.
                            bool bFirst = true;
                            foreach (var Element in lstElemente)
                            {
                                AddToPlainList(Element, bFirst, HerstellerDoc.m_FName);
                                bFirst = false;
                            }
                        }
                    }
                }
            }
            else
            { 
                m_ListViewCurSelected = new CFrameContent_ListView_Elemente_CurSelected(this, "ausgewählte Elemente");
                m_ListViewVerfuegbar = new CFrameContent_ListView_Elemente_Verfuegbar(this, "verfügbare Elemente");

                // Starts at the root with an empty search term and an empty directory stack.
                m_CurDir = m_RootDir = new CVerfuegbarItem_RootDir(_Selected, HerstellerDocCache);
                m_CurDir.BuildList(m_Verfuegbar, m_Suchbegriff);
            }
        }
        /// <summary>
        /// Replaces the working selection with one entry per material in lst.
        /// </summary>
        protected void SetCurSel(List<XMLElementBaseGrafikObjectMaterial> lst)
        {
            m_CurSelected.Clear();
            foreach (var Element in lst)
            {
                m_CurSelected.Add(new CListViewElementeEntry_CurSelected(Element));
            }
        }
        /// <summary>
        /// Clears the object's material list and refills it in the order of m_CurSelected; until
        /// this runs, edits touch only the working copy.
        /// </summary>
        public override void OnUpdateData()
        {
            m_Selected.m_MaterialArray.GetList().Clear();
            foreach(var Element in m_CurSelected)
            {
                m_Selected.m_MaterialArray.GetList().Add(Element.m_Material);
            }
        }
        /// <summary>
        /// Only the frames of the active mode are shown.
        /// </summary>
        protected override void GetFrameContentList(List<ObbeNex.DocView.CFrameContent> content)
        {
            if(m_ListViewPlainList!=null)
            {
                content.Add(m_ListViewPlainList);
            }
            else
            { 
                content.Add(m_ListViewCurSelected);
                content.Add(m_ListViewVerfuegbar);
            }
        }
        void SetModified(bool bModified=true)
        {
            m_Parent.m_OkCancelHelper.SetModified(bModified);
        }
        /// <summary>
        /// Tree-mode tap. A directory entry navigates: ".." pops the last stacked directory, or
        /// goes to the root when the stack is empty, while any other directory pushes the current
        /// one first. The list is then cleared, rebuilt with the current search term and redrawn.
        /// </summary>
        internal void OnItemSelected(CListViewElementeEntry_Verfuegbar Item)
        {
            if (Item.m_VerfuegbarBaseItem is CVerfuegbarItem_VirtualDirectory)
            {
                var Dir = Item.m_VerfuegbarBaseItem as CVerfuegbarItem_VirtualDirectory;
                if(Dir==CVerfuegbarItem_VirtualDirectory.m_DirUp)
                { 
                    if(m_DirStack.Count==0)
                    {
                        Dir = m_RootDir;
                    }
                    else
                    { 
                        Dir = m_DirStack[m_DirStack.Count - 1];
                        m_DirStack.RemoveAt(m_DirStack.Count - 1);
                    }
                }
                else
                { 
                    m_DirStack.Add(m_CurDir);
                }
                m_CurDir = Dir;
                m_Verfuegbar.Clear();
                m_CurDir.BuildList(m_Verfuegbar, m_Suchbegriff);
                m_ListViewVerfuegbar.OnDataChanged();
                return;
            }
            // A file entry appends a new material that names the maker by its document's m_FName
            // and the element by name; each tap appends, with no check for an existing entry.
            XMLElementBaseGrafikObjectMaterial NewMaterial = new XMLElementBaseGrafikObjectMaterial();
            NewMaterial.m_XmlHersteller.Value = Item.m_Hersteller.m_FName;
            NewMaterial.m_XmlName.Value = Item.m_Material.m_XmlName.Value;
            m_CurSelected.Add(new CListViewElementeEntry_CurSelected(NewMaterial));



            m_ListViewCurSelected.OnDataChanged();
            SetModified(true);
        }
        /// <summary>
        /// Tapping an entry in the selection list removes it.
        /// </summary>
        internal void OnItemSelected(CListViewElementeEntry_CurSelected Item)
        {
            m_CurSelected.Remove(Item);
            
            m_ListViewCurSelected.OnDataChanged();
            SetModified(true);
        }

        /// <summary>
        /// Cancels the previous search, shows an empty list at once, then builds the filtered list
        /// for the current directory on a background task. Cancellation is checked only after the
        /// build finishes, so a superseded search still runs to the end but its result is dropped.
        /// Errors are caught and ignored, leaving the list empty.
        /// </summary>
        public void StarteSucheVerfuegbar()
        {
            cancelTokenSource?.Cancel();
            cancelTokenSource = new System.Threading.CancellationTokenSource();
            var CancelToken = cancelTokenSource.Token;

            m_Suchbegriff = m_ListViewVerfuegbar.m_SuchenContainer.GetSuchbegriff();
            m_Verfuegbar.Clear();
            m_ListViewVerfuegbar.OnDataChanged();
            new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    List<CListViewElementeEntry_Verfuegbar> Tmp = new List<CListViewElementeEntry_Verfuegbar>();
                    m_CurDir.BuildList(Tmp, m_Suchbegriff);
                    CancelToken.ThrowIfCancellationRequested();
                    // The finished list replaces the field in one assignment rather than being
                    // filled in place; the view is then refreshed on the main thread.
                    m_Verfuegbar = Tmp;
                    Device.BeginInvokeOnMainThread(() => { 
                        m_ListViewVerfuegbar.OnDataChanged(); 
                    });
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }
            }
            ).Start();
        }

        /// <summary>
        /// Matches on the maker string and the element name using case-sensitive string.Equals;
        /// header rows, whose material is null, never match.
        /// </summary>
        internal CListViewElementeEntry_CurSelected FindSelected(CListViewElementeEntry_PlainList Item)
        {
            if (Item.m_Material == null) return null;
            foreach (var Selected in m_CurSelected)
            {
                if(Selected.m_Material.m_XmlHersteller.Value.Equals(Item.m_strHersteller) &&
                   Selected.m_Material.m_XmlName.Value.Equals(Item.m_Material.m_XmlName.Value))
                {
                    return Selected;
                }
            }
            return null;
        }
        internal bool IsSelected(CListViewElementeEntry_PlainList Item)
        {
            return FindSelected(Item) != null;
        }
        /// <summary>
        /// A plain-list tap toggles: it removes the matching selection if one exists, otherwise it
        /// adds a new material. Header rows are ignored.
        /// </summary>
        internal void OnItemSelected(CListViewElementeEntry_PlainList Item)
        {
            if (Item.m_Material == null) return;
            var ExistSelected = FindSelected(Item);
            if (ExistSelected != null)
            {
                m_CurSelected.Remove(ExistSelected);
            }
            else
            { 
                XMLElementBaseGrafikObjectMaterial NewMaterial = new XMLElementBaseGrafikObjectMaterial();
                NewMaterial.m_XmlHersteller.Value = Item.m_strHersteller;
                NewMaterial.m_XmlName.Value = Item.m_Material.m_XmlName.Value;
                m_CurSelected.Add(new CListViewElementeEntry_CurSelected(NewMaterial));
            }

            m_ListViewPlainList.OnDataChanged();
            SetModified(true);
        }

        /// <summary>
        /// Only one of the two lists is filled in a given mode, so the sum is the count of the
        /// active mode's entries.
        /// </summary>
        internal int GetVerfuegbarCount()
        {
            return m_PlainList.Count + m_Verfuegbar.Count;
        }

        /// <summary>
        /// Helper elements are skipped; before the first element of a document, a header row with a
        /// null material is added.
        /// </summary>
        protected void AddToPlainList(XMLElementBaseHerstellerMaterial Element, bool bFirst, string strHersteller)
        {
            if (Element.m_XmlHilfsElem.Value) return;
            if (bFirst)
            {
                m_PlainList.Add(new CListViewElementeEntry_PlainList(this, strHersteller, null));
            }
            m_PlainList.Add(new CListViewElementeEntry_PlainList(this, strHersteller, Element));
        }

    }
}
