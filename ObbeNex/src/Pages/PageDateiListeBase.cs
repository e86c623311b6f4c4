/*
 * Shows the folder of a template document and its subfolders as a sortable list. Selecting an
 * entry either opens a subfolder or passes a file to an open routine. BuildList_CanBlock reads the
 * folder made from the template folder plus the m_CurSubDir path. It lists the subfolders first,
 * then only the files whose extension matches the template's project extension, and keeps the
 * result in m_Data. Open appends a folder name to m_CurSubDir and reloads, while OnPageSchliessen
 * removes one level before the page really closes. Sorting is chosen from a menu that sets the
 * current column and direction, and the item source picks a comparer from that column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Acr.IO;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.ValueConverter;
using Xamarin.Forms;
using SK = SkiaSharp;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Derived pages supply the template document and the abstract open routine, and this class
    /// handles folder navigation, listing, sorting and the row layout.
    /// </summary>
    public abstract class PageDateiListeBase : PageBaseWithListView<CListViewItemFile>
    {
        /// <summary>
        /// Optional; when it is set and reports a download, AddMenueEintraege adds a menu entry
        /// that receives the current subfolder path.
        /// </summary>
        public ICreateDownloadPage m_CreateDownloadPage;

        /// <summary>
        /// When set, file entries go to this callback instead of the abstract OpenDocumentFile
        /// overload.
        /// </summary>
        public T_OpenDocumentFileCallback OpenDocumentFileCallback;
        /// <summary>
        /// Column keys compared with Equals in GetComperator and
        /// IstDefaultSortierRichtungAufsteigend; any other key falls back to name order.
        /// </summary>
        protected const string SortierSpalte_Name = "Name";
        protected const string SortierSpalte_Datum = "Datum";
        protected const string SortierSpalte_Groesse = "Größe";
        /// <summary>
        /// Path of subfolder names below the template folder, outermost first, and empty for the
        /// template folder itself; Open appends, OnPageSchliessen removes the last, and GetFolder,
        /// the download entry and the subtitle read it.
        /// </summary>
        protected List<string> m_CurSubDir = new List<string>();
        /// <summary>
        /// List built by the last BuildList_CanBlock call, replaced on every rebuild.
        /// </summary>
        public List<CListViewItemFile> m_Data;

        public PageDateiListeBase()
        {
            m_bHasShortcutPageSchliessen = true;
            m_ToolbarOben.m_bHasMenuOption = true;
            // A new page starts on the date column in that column's default direction, which the
            // override in this class makes descending.
            m_CurrentSortierSpalte = SortierSpalte_Datum;
            m_CurrentSortierRichtungAufsteigend =
                IstDefaultSortierRichtungAufsteigend(SortierSpalte_Datum);
        }


        protected abstract CDocument GetTemplate();

        /// <summary>
        /// CPathHelper.AnhaengenDirEnde is applied to the path before each subfolder name is
        /// appended, so with sub dirs [A, B] the template folder is extended by A and then by B.
        /// </summary>
        protected virtual IDirectory GetFolder()
        {
            var filepath = new StringBuilder(GetTemplate().GetDocumentFolder().FullName);
            foreach (var subDir in m_CurSubDir)
            {
                CPathHelper.AnhaengenDirEnde(filepath);
                filepath.Append(subDir);
            }

            return FileSystem.Current.GetDirectory(filepath.ToString());
        }

        /// <summary>
        /// Shared base for selection modes: it keeps the page so a mode's OnSelectItem can act on
        /// it, and the string names the mode.
        /// </summary>
        protected abstract class CListViewListenModus_DateiListe : CListViewListenModus<CListViewItemFile>
        {
            protected PageDateiListeBase m_Parent;

            public CListViewListenModus_DateiListe(PageDateiListeBase _Parent,
                string _ModusBezeichnung) : base(_ModusBezeichnung)
            {
                m_Parent = _Parent;
            }
        }

        protected class CListViewListenModus_Open : CListViewListenModus_DateiListe
        {
            public CListViewListenModus_Open(PageDateiListeBase _Parent) :
                base(_Parent, "Öffnen")
            {
            }

            /// <summary>
            /// Folder and file entries both go to the page's Open, which decides between entering
            /// and opening.
            /// </summary>
            public override void OnSelectItem(CListViewItemFile Item)
            {
                m_Parent.Open(Item);
            }
        }

        protected class CListViewListenModus_FileInfo : CListViewListenModus_DateiListe
        {
            public CListViewListenModus_FileInfo(PageDateiListeBase _Parent) :
                base(_Parent, "Info")
            {
            }

            /// <summary>
            /// Short info text is shown in an alert; longer text gets its own text page.
            /// </summary>
            public override void OnSelectItem(CListViewItemFile Item)
            {
                var Info = Item.GetFileInfoAsText();
                var Title = "Information";

                if (Item.IsShortInfoText())
                {
                    m_Parent.DisplayAlert(Title, Info, "OK");
                    return;
                }

                m_Parent.StartNewPage(new PageShowText(Title, Info), true);
            }
        }

        /// <summary>
        /// The returned source sorts with a comparer chosen from the current sort column.
        /// </summary>
        protected IListViewItemSource<CListViewItemFile> CreateListViewItemSource(
            List<CListViewItemFile> Data)
        {
            return new CListViewItemSource_FileItem(Data);
        }

        private class CListViewItemSource_FileItem :
            CListViewItemSource<CListViewItemFile>
        {
            public CListViewItemSource_FileItem(List<CListViewItemFile> _ItemSource) : base(
                _ItemSource)
            {
            }

            /// <summary>
            /// Adapts a Comparison delegate to IComparer, so each sort column needs only a subclass
            /// that names its CListViewItemFile comparison.
            /// </summary>
            private class CListViewItemComperator_FileItem_Base :
                IComparer<CListViewItemFile>
            {
                private Comparison<CListViewItemFile> m_Compare;

                public CListViewItemComperator_FileItem_Base(
                    Comparison<CListViewItemFile> _Compare)
                {
                    m_Compare = _Compare;
                }

                public int Compare(CListViewItemFile x, CListViewItemFile y)
                {
                    return m_Compare(x, y);
                }
            }

            private class CListViewItemComperator_FileItem_Name :
                CListViewItemComperator_FileItem_Base
            {
                public CListViewItemComperator_FileItem_Name() : base(
                    CListViewItemFile.Compare_Name)
                {
                }
            }

            private class CListViewItemComperator_FileItem_LastWriteTimeDate :
                CListViewItemComperator_FileItem_Base
            {
                public CListViewItemComperator_FileItem_LastWriteTimeDate() : base(
                    CListViewItemFile.Compare_LastWriteTimeDate)
                {
                }
            }

            private class CListViewItemComperator_FileItem_Groesse :
                CListViewItemComperator_FileItem_Base
            {
                public CListViewItemComperator_FileItem_Groesse() : base(
                    CListViewItemFile.Compare_Groesse)
                {
                }
            }

            /// <summary>
            /// Date and size columns get their own comparers; the name column and any unknown key
            /// get name order.
            /// </summary>
            protected override IComparer<CListViewItemFile> GetComperator(
                string Spalte)
            {
                if (Spalte.Equals(SortierSpalte_Datum))
                {
                    return new CListViewItemComperator_FileItem_LastWriteTimeDate();
                }

                if (Spalte.Equals(SortierSpalte_Groesse))
                {
                    return new CListViewItemComperator_FileItem_Groesse();
                }

                return new CListViewItemComperator_FileItem_Name();
            }
        }

        /// <summary>
        /// All subfolders come first, in the order the folder lookup returns them, followed only by
        /// files whose extension equals the template's project extension; other files are left out.
        /// Sorting happens later, in the item source.
        /// </summary>
        protected virtual List<CListViewItemFile> BuildList()
        {
            var ThisPageTemplate = GetTemplate();
            var Folder = GetFolder();

            var Files = CPathHelper.GetFilesNow(Folder);
            var Dirs = CPathHelper.GetDirectoriesNow(Folder);

            var Result = new List<CListViewItemFile>();

            foreach (var dir in Dirs)
            {
                Result.Add(CreateDirItem(dir));
            }

            foreach (var file in Files)
            {
                // Only an exact match between the file's extension and the template's project
                // extension keeps the file.
                if (CFileHelper.GetExtension(file.Name).Equals(ThisPageTemplate
                    .GetProjektFilesExtension()
                ))
                {
                    Result.Add(CreateFileItem(file));
                }
            }

            return Result;
        }

        /// <summary>
        /// Overridable so derived pages can create their own item objects for folders and files.
        /// </summary>
        protected virtual CListViewItemFile CreateDirItem(IDirectory dir)
        {
            return new CListViewItemFile(dir);
        }

        protected virtual CListViewItemFile CreateFileItem(IFile file)
        {
            return new CListViewItemFile(file);
        }

        /// <summary>
        /// The rebuilt list is stored in m_Data before it is wrapped, so the page holds the same
        /// list the view shows.
        /// </summary>
        protected override IListViewItemSource<CListViewItemFile> BuildList_CanBlock()
        {
            m_Data = BuildList();
            return CreateListViewItemSource(m_Data);
        }

        /// <summary>
        /// Shared converter used to load the folder icon.
        /// </summary>
        public static GetImageSourceFromName Converter = new GetImageSourceFromName();

        /// <summary>
        /// Hook for derived pages to style both the name label and the date label of each row; it
        /// is empty here.
        /// </summary>
        protected virtual void InitItemLabel(Label lbl)
        {
        }

        /// <summary>
        /// The icon is twice the default list icon size, and its visibility is bound to
        /// m_IsDirectory, so it appears only on folder entries.
        /// </summary>
        public static Image CreateDirFileImageMitBindings()
        {
            var Image = CCommon.CreateSmallImageForListView();
            Image.WidthRequest = 2 * CCommon.DefaultListViewIconSize;
            Image.HeightRequest = 2 * CCommon.DefaultListViewIconSize;
            Image.VerticalOptions = LayoutOptions.Center;
            Image.SetBinding(VisualElement.IsVisibleProperty, "m_IsDirectory");
            Image.Source = Converter.GetImageSource("directory.png");
            return Image;
        }

        /// <summary>
        /// Each row has the folder icon on the left and a vertical stack beside it, with the small
        /// right-aligned date line above the name label.
        /// </summary>
        protected override View CreateMainItemView()
        {
            var Lbl = CreateMainItemLabel("m_DisplayName");
            InitItemLabel(Lbl);

            var LblSmall = ValteVioCell.CreateTransparentLabel("");
            LblSmall.FontSize /= 1.5;
            LblSmall.HorizontalOptions = LayoutOptions.FillAndExpand;
            LblSmall.HorizontalTextAlignment = TextAlignment.End;
            // Binds to the whole item (path ".") so the converter can ask the item for its
            // last-write display string.
            LblSmall.SetBinding(Label.TextProperty, ".",
                converter: new FileInfoConverter_LastWriteTimeToDisplayString());
            // Visibility of the date line comes from the item's m_IsVisible_FileDate.
            LblSmall.SetBinding(VisualElement.IsVisibleProperty, "m_IsVisible_FileDate");
            InitItemLabel(LblSmall);


            var Image = CreateDirFileImageMitBindings();

            var LblLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            LblLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            LblLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            LblLayout.Spacing = 0;
            LblLayout.Padding = 0;
            LblLayout.Children.Add(LblSmall);
            LblLayout.Children.Add(Lbl);

            var Layout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Layout.VerticalOptions = LayoutOptions.FillAndExpand;
            Layout.HorizontalOptions = LayoutOptions.FillAndExpand;
            Layout.Children.Add(Image);
            Layout.Children.Add(LblLayout);

            return Layout;
        }

        /// <summary>
        /// One-way converter: a CListViewItemFile becomes its last-write display string, any other
        /// value passes through unchanged, and ConvertBack returns its input.
        /// </summary>
        public class FileInfoConverter_LastWriteTimeToDisplayString : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
            {
                if (value is CListViewItemFile)
                {
                    var FileInfo = value as CListViewItemFile;
                    return FileInfo.GetLastWriteTimeToDisplayString();
                }

                return value;
            }

            public object ConvertBack(object value, Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
            {
                return value;
            }
        }

        /// <summary>
        /// Removes the extension before the base class builds the simple item text, so entries show
        /// their names without the file extension.
        /// </summary>
        protected override string GetSimpleItemText(string Text)
        {
            return base.GetSimpleItemText(CFileHelper.GetFilenameWithoutExtension(Text));
        }


        public delegate void T_OpenDocumentFileCallback(IFile FileItem);

        /// <summary>
        /// Closing first climbs one folder level: with m_CurSubDir = [A, B] it becomes [A] and the
        /// list reloads, and only an empty path closes the page.
        /// </summary>
        public override Task OnPageSchliessen()
        {
            if (m_CurSubDir.Count > 0)
            {
                m_CurSubDir.RemoveAt(m_CurSubDir.Count - 1);

                return Reload();
            }
            else
            {
                return base.OnPageSchliessen();
            }
        }

        /// <summary>
        /// A folder entry appends its name to m_CurSubDir and reloads the list; a file entry goes
        /// to OpenDocumentFile.
        /// </summary>
        private async void Open(CListViewItemFile Item)
        {
            if (Item.m_IsDirectory)
            {
                m_CurSubDir.Add(Item.m_Name);
                await Reload();
            }
            else
            {
                OpenDocumentFile(Item);
            }
        }


        protected abstract void OpenDocumentFile(IFile FileItem);

        /// <summary>
        /// The callback takes precedence over the abstract overload, and both receive the entry's
        /// IFile.
        /// </summary>
        protected virtual void OpenDocumentFile(CListViewItemFile Item)
        {
            if (OpenDocumentFileCallback != null) OpenDocumentFileCallback(Item.m_IFile);
            else OpenDocumentFile(Item.m_IFile);
        }

        /// <summary>
        /// Date defaults to descending and size to ascending; other columns use the base class
        /// default.
        /// </summary>
        protected override bool IstDefaultSortierRichtungAufsteigend(string Spalte)
        {
            if (Spalte.Equals(SortierSpalte_Datum))
            {
                return false;
            }

            if (Spalte.Equals(SortierSpalte_Groesse))
            {
                return true;
            }

            return base.IstDefaultSortierRichtungAufsteigend(Spalte);
        }

        protected virtual void AddMenueEintrag_Sortieren()
        {
            AddMenuButton("Sortieren", () => { OnWaehleSortierung(); }, false);
        }

        protected override void AddMenueEintraege()
        {
            AddMenueEintrag_Sortieren();

            // Entry appears only when a download creator is set and reports a download; it is
            // handed this page and the current subfolder path.
            if (m_CreateDownloadPage != null && m_CreateDownloadPage.HasDownload())
            {
                AddMenuButton("vom Server laden",
                    () => m_CreateDownloadPage.StarteDownload(this, m_CurSubDir),
                    true);
            }
        }

        /// <summary>
        /// The label gets a "[X] " prefix when this column and direction are the current sort,
        /// marking the active choice; running the action stores the pair and calls
        /// OnChangedSortierung.
        /// </summary>
        private void AddSortAction(List<CAction> Actions, string Bezeichnung, string Spalte,
            bool Aufsteigend)
        {
            var NewBezeichnung = Bezeichnung;

            if (m_CurrentSortierSpalte.Equals(Spalte)
                && m_CurrentSortierRichtungAufsteigend == Aufsteigend
            )
            {
                NewBezeichnung = "[X] " + NewBezeichnung;
            }

            Actions.Add(new CAction(new Command(() =>
            {
                m_CurrentSortierSpalte = Spalte;
                m_CurrentSortierRichtungAufsteigend = Aufsteigend;
                OnChangedSortierung();
            }), NewBezeichnung));
        }

        /// <summary>
        /// For example ("A", "Z") gives "A -&gt; Z".
        /// </summary>
        private string GetSortBezeichnung(string BezeichnungOben, string BezeichnungUnten)
        {
            return BezeichnungOben + " -> " + BezeichnungUnten;
        }

        /// <summary>
        /// Adds the ascending entry labelled Oben -&gt; Unten, then the descending one labelled the
        /// other way round: "A", "Z" give "A -&gt; Z" ascending and "Z -&gt; A" descending.
        /// </summary>
        private void AddSortAction(List<CAction> Actions, string BezeichnungOben,
            string BezeichnungUnten, string Spalte)
        {
            AddSortAction(Actions, GetSortBezeichnung(BezeichnungOben, BezeichnungUnten), Spalte,
                true);
            AddSortAction(Actions, GetSortBezeichnung(BezeichnungUnten, BezeichnungOben), Spalte,
                false);
        }

        /// <summary>
        /// Offers four entries, date in both directions and then name in both directions. The
        /// chosen action runs with a null parameter, and ShowData runs afterwards even when nothing
        /// was chosen.
        /// </summary>
        private async void OnWaehleSortierung()
        {
            var Actions = new List<CAction>();

            AddSortAction(Actions, "alt", "jung", SortierSpalte_Datum);

            AddSortAction(Actions, "A", "Z", SortierSpalte_Name);


            var Action = await CAction.SelectAction(Actions, this, "Sortieren");

            if (Action != null)
            {
                Action.DoAction(null);
            }

            ShowData();
        }

        /// <summary>
        /// Overridable so derived pages can put more path parts into the subtitle; here it adds
        /// m_CurSubDir.
        /// </summary>
        protected virtual void GetCompleteSubDir(List<string> SubDir)
        {
            SubDir.AddRange(m_CurSubDir);
        }

        /// <summary>
        /// Subfolders are appended in parentheses and joined by "/", so title T with [A, B] gives
        /// "T (A/B)"; with no subfolders the title comes back unchanged.
        /// </summary>
        public string GetPageSubTitleWithDirectory(string MainTitle)
        {
            var Result = new StringBuilder(MainTitle);
            var SubDir = new List<string>();
            GetCompleteSubDir(SubDir);

            if (SubDir.Count > 0)
            {
                Result.Append(" (");

                for (int i = 0; i < SubDir.Count; i++)
                {
                    if (i > 0) Result.Append("/");
                    Result.Append(SubDir[i]);
                }

                Result.Append(")");
            }

            return Result.ToString();
        }
    }
}
