/*
 * Base content page that stacks a top toolbar, a dialog area, a progress control, the page's own
 * content area, a data-status label and a bottom toolbar, and switches between the progress,
 * dialog and data views. On appearing, Reload shows the progress view and runs LadeDaten_CanBlock
 * on a worker thread. It then runs AfterLoadData_UITask, records the orientation, rebuilds the
 * content through UpdateUI and AddContent, and shows the data. Opening a page goes through
 * StartNewPage, which asks the new page's CanOpenPage to take its document lock before pushing it.
 * Closing runs the registered and overridable vetoes, pops the page, and releases the lock in
 * OnPostPoppedFromNavigation. The menu is rebuilt from overridable hooks on every menu click, and
 * the bottom toolbar is rebuilt on every UpdateShortcutMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.Pages
{

    public class PageBaseWithProgress : PlattformSpecific.KeyboardResizingAwareContentPage,
                                ObbeNex.Base.ISetProgressInterface
    {

        /// <summary>
        /// Callback run by UpdateShortcutMenu after the page's own entries, so other code can add
        /// bottom-toolbar items after each rebuild.
        /// </summary>
        public delegate void T_AddToShortcutMenuFct();
        public delegate void T_OnStopApplicationNowHandler();
        /// <summary>
        /// Async close veto: OnPageSchliessen stops at the first handler that returns false.
        /// </summary>
        public delegate Task<bool> T_CanClosePageHandler();
        /// <summary>
        /// Veto with a message for CanTerminatedPageSafely: the first handler that returns false
        /// ends the check, and its Meldung is passed on.
        /// </summary>
        public delegate bool T_CanTerminatedPageSafelyHandler(out string Meldung);
        public delegate void T_MenuAction();
        /// <summary>
        /// Every constructor sets this to the new page. The finalizer clears it only if it still
        /// points to that page, so it refers to the most recently constructed page, which is not
        /// necessarily the one on screen.
        /// </summary>
        public static PageBaseWithProgress Current = null;

        /// <summary>
        /// UNKNOWN holds until Reload first measures the page. After that, HORIZ means width
        /// exceeds height; any other size, including a square, is VERT.
        /// </summary>
        private enum T_Orientation
        {
            ORIENTATION_UNKNOWN = 0,
            ORIENTATION_VERT,
            ORIENTATION_HORIZ
        }

        private T_Orientation LastOrientation = T_Orientation.ORIENTATION_UNKNOWN;

        /// <summary>
        /// Becomes the page Content and is the root that UpdateLayout walks.
        /// </summary>
        protected StackLayout m_MainPageContainer;
        public ObbeNex.Controls.CProgressControl m_CtrlProgressContainer;
        protected ObbeNex.Base.CDialogMenuCtrl m_Menu;
        public ObbeNex.Base.CToolbarWithMenuAndTitle m_ToolbarOben;
        public ObbeNex.Base.CToolbarUnten m_ToolbarUnten;
        protected ObbeNex.Base.CDialogVerwaltung m_DialogVerwaltung;
        /// <summary>
        /// Holds only subclass content: UpdateUI clears it and refills it through AddContent each
        /// time.
        /// </summary>
        private StackLayout m_MainParentCtrl;
        /// <summary>
        /// Hidden unless GetDatenstandTime returns a non-null string.
        /// </summary>
        private Label m_LblDatenstand;
        protected bool m_bHasToolbarOben = true;
        /// <summary>
        /// True only between a successful AquireLock and the next ReleaseLock. It keeps a lock that
        /// is not held from being released, and it tells OnResume whether to take the lock again.
        /// </summary>
        private bool m_bDocumentLockObjectLockAquired = false;
        public List<T_CanClosePageHandler> CanClosePageHandler = new List<T_CanClosePageHandler>();
        public List<T_CanTerminatedPageSafelyHandler> CanTerminatedPageSafelyHandler = new List<T_CanTerminatedPageSafelyHandler>();
        public event EventHandler AndroidBackButtonPressed;
        public event EventHandler CloseNowCompletedHandler;
        public List<T_OnStopApplicationNowHandler> OnStopApplicationNowHandler = new List<T_OnStopApplicationNowHandler>();
        /// <summary>
        /// Key handed to CDocumentLock. OnResume only tries to take the lock again when this key is
        /// non-empty.
        /// </summary>
        protected string m_strDocumentLockObject = null;
        /// <summary>
        /// Setting a non-null value turns on the top toolbar's menu option, and setting null does
        /// not turn it off. The constructor creates m_ToolbarOben, so assignments made in derived
        /// constructors find it in place.
        /// </summary>
        protected ObbeNex.Base.IAktualisierungDirect m_AktualisierungDirect
        {
            get => _AktualisierungDirect;
            set
            {
                _AktualisierungDirect = value;
                if (_AktualisierungDirect != null)
                    m_ToolbarOben.m_bHasMenuOption = true;
            }
        }

        private ObbeNex.Base.IAktualisierungDirect _AktualisierungDirect = null;

        /// <summary>
        /// Left and right margin shared by the content area and the data-status label.
        /// </summary>
        public const int m_MainMaringLeftRigth = 10;

        /// <summary>
        /// Last visibility requested for the bottom toolbar, replayed by UpdateShowToolbarUnten.
        /// </summary>
        public bool m_bLastShowToolbarUnten = true;
        /// <summary>
        /// When true, the bottom toolbar shows even when it has no visible shortcut.
        /// </summary>
        protected bool m_bAlwaysShowToolbarUnten = false;
        /// <summary>
        /// UpdateUI copies this into the visibility of the close image in the top toolbar.
        /// </summary>
        public bool m_bHasShortcutPageSchliessen = false;
        private ObbeNex.Base.CShortcutImage m_BtnClosePage;
        /// <summary>
        /// Created on the first AddShortcutMenueEintraege call through the ref parameter and reused
        /// after that.
        /// </summary>
        private ObbeNex.Base.CShortcutImage m_BtnWarnung = null;

        public List<T_AddToShortcutMenuFct> m_AddToShortcutMenuFctArray = new List<T_AddToShortcutMenuFct>();

        /// <summary>
        /// Set once a close has passed every veto and is never reset, so later back presses or
        /// close taps on the same page do nothing.
        /// </summary>
        private bool bOnPageSchliessenCalled = false;
        /// <summary>
        /// True only after OnAppearing has finished Reload and OnAfterAppearing, and reset by
        /// OnDisappearing. While false, OnSizeAllocated ignores orientation changes.
        /// </summary>
        protected bool bOnAppearingCalled = false;

        /// <summary>
        /// Combined with the per-call flag for push animation and used on its own for pop
        /// animation.
        /// </summary>
        private static bool bStartCloseWithAnimation = true;
        /// <summary>
        /// Last size passed to OnSizeAllocated, kept for other code to read.
        /// </summary>
        public double SizeAllocated_Width = 0;
        public double SizeAllocated_Height = 0;


        public PageBaseWithProgress()
        {
            Current = this;

            // The top toolbar is created first: the close button is added to it below, and the
            // m_AktualisierungDirect setter writes to it.
            m_ToolbarOben = new ObbeNex.Base.CToolbarWithMenuAndTitle(this);

            m_ToolbarUnten = new ObbeNex.Base.CToolbarUnten();
            m_CtrlProgressContainer = new ObbeNex.Controls.CProgressControl(true, "Bitte warten...");
            m_DialogVerwaltung = new ObbeNex.Base.CDialogVerwaltung(this);
            m_Menu = new ObbeNex.Base.CDialogMenuCtrl("Menü");

            m_MainParentCtrl = new StackLayout
            {
                BackgroundColor = ObbeNex.Base.MFColors.m_ColorWindowBackground,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // The font shrinks to two thirds, for example from 15 to about 10.
            m_LblDatenstand = ObbeNex.Base.CCommon.CreateTextLabel("");
            m_LblDatenstand.BackgroundColor = Color.Transparent;
            m_LblDatenstand.TextColor = Color.Gray;
            m_LblDatenstand.FontSize *= 0.666;
            m_LblDatenstand.HorizontalOptions = LayoutOptions.EndAndExpand;
            m_LblDatenstand.HorizontalTextAlignment = TextAlignment.End;
            m_LblDatenstand.IsVisible = false;

            // The order of the children is the top-to-bottom screen order. The show methods only
            // toggle visibility, so the positions stay fixed.
            m_MainPageContainer = new StackLayout
            {
                BackgroundColor = ObbeNex.Base.MFColors.m_ColorWindowBackground,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                                        m_ToolbarOben.GetMainView(),
                                        m_DialogVerwaltung.GetMainView(),
                                        m_CtrlProgressContainer.GetMainView(),
                                        m_MainParentCtrl,
                                        m_LblDatenstand,
                                        m_ToolbarUnten.GetMainView()
                }
            };

            ObbeNex.PlatformHelper.Set_iOS_SafeArea(this, m_MainPageContainer);


            m_MainParentCtrl.Margin = new Thickness(m_MainMaringLeftRigth, 0, m_MainMaringLeftRigth, 0);
            m_LblDatenstand.Margin = new Thickness(m_MainMaringLeftRigth, 0, m_MainMaringLeftRigth, 0);

            // The close image sits in the top toolbar, so UpdateShortcutMenu, which clears the
            // bottom toolbar, never removes it.
            m_BtnClosePage = (ObbeNex.Base.CShortcutImage)m_ToolbarOben.AddShortcutImageButton("links.png", async delegate { await OnPageSchliessen(); });

            Content = m_MainPageContainer;
            // The page draws its own toolbar, so the navigation bar and back button are hidden.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            // The back button is routed through an event, so other code can subscribe alongside
            // the default close handling.
            AndroidBackButtonPressed += PageBaseWithProgress_AndroidBackButtonPressed;
        }

        private void PageBaseWithProgress_AndroidBackButtonPressed(object sender, EventArgs e)
        {
            OnAndroidBackButtonPressed();
        }

        ~PageBaseWithProgress()
        {
            if (Current == this)
                Current = null;
        }



        public virtual string GetPageSubTitle()
        {
            return "";
        }
        public virtual string GetPageTitle()
        {
            return App.CProgrammInformation.GetPrgName();
        }

        /// <summary>
        /// Default back action: closes the page through the same veto chain as the close button.
        /// </summary>
        protected virtual async void OnAndroidBackButtonPressed()
        {
            await OnPageSchliessen();
        }

        /// <summary>
        /// Returning true marks the press as handled. An open dialog is closed first. On the root
        /// page false is returned so the platform default applies. Otherwise the event is raised.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (m_DialogVerwaltung.IsVisible)
            {
                m_DialogVerwaltung.CloseDialog();
                return true;
            }
            else
            {
                if (Navigation.NavigationStack.Count == 1)
                    return false; // let base do its default behaviour for us
                else
                {
                    AndroidBackButtonPressed?.Invoke(this, null);
                    return true;
                }
            }
        }

        /// <summary>
        /// m_bHasToolbarOben = false keeps the top toolbar hidden even when showing is requested.
        /// </summary>
        private void ShowToolbarOben(bool bShow)
        {
            m_ToolbarOben.GetMainView().IsVisible = bShow && m_bHasToolbarOben;
        }

        public void UpdateShowToolbarUnten()
        {
            ShowToolbarUnten(m_bLastShowToolbarUnten);
        }
        /// <summary>
        /// Visible only when requested and when either forced or at least one shortcut is visible.
        /// For example, bShow true, not forced and 0 visible items leaves it hidden.
        /// </summary>
        private void ShowToolbarUnten(bool bShow)
        {
            m_bLastShowToolbarUnten = bShow; //merk für UpdateShowToolbarUnten
            m_ToolbarUnten.GetMainView().IsVisible = bShow && (m_bAlwaysShowToolbarUnten || m_ToolbarUnten.GetVisibleShortcutItemLength() > 0);
        }

        private void ShowToolbarObenUnten(bool bShow)
        {
            ShowToolbarOben(bShow);
            ShowToolbarUnten(bShow);
        }

        /// <summary>
        /// Hides both toolbars, the dialog and the content, leaving only the progress control.
        /// SetProgress and SetProgressIndeterminate need that control to be visible.
        /// </summary>
        public void ShowProgress()
        {
            ShowToolbarObenUnten(false);
            m_DialogVerwaltung.IsVisible = false;
            m_CtrlProgressContainer.IsVisible = true;
            m_MainParentCtrl.IsVisible = false;
        }

        /// <summary>
        /// Rebuilds the bottom toolbar from scratch: the page's own entries come first, then each
        /// registered callback in list order. Callbacks must therefore add their items again on
        /// every call.
        /// </summary>
        public void UpdateShortcutMenu()
        {
            m_ToolbarUnten.Clear();
            AddShortcutMenueEintraege();
            foreach (T_AddToShortcutMenuFct f in m_AddToShortcutMenuFctArray)
            {
                f.Invoke();
            }
            ShowToolbarUnten(true);
        }



        /// <summary>
        /// Same switch as ShowData, but without awaiting the fades. Being async void, it returns to
        /// its caller at the first await, so Reload does not wait for it.
        /// </summary>
        public async virtual void ShowDataImmediate()
        {
            // If the dialog manager refuses, the current view stays as it is and the toolbar is
            // not rebuilt.
            if (!await m_DialogVerwaltung.PrepareGotoDataPage())
                return;
            UpdateShortcutMenu();

            FadeOut_Immediate(m_DialogVerwaltung.GetMainView());
            FadeOut_Immediate(m_CtrlProgressContainer.GetMainView());

            ShowToolbarObenUnten(true);

            FadeIn_Immediate(m_MainParentCtrl);
            UpdateLayout();

        }
        /// <summary>
        /// Hides the dialog and progress views, shows the toolbars, then the content, awaiting each
        /// step so they run in sequence.
        /// </summary>
        public async virtual Task ShowData()
        {
            if (!await m_DialogVerwaltung.PrepareGotoDataPage())
                return;
            UpdateShortcutMenu();

            await FadeOut(m_DialogVerwaltung.GetMainView());
            await FadeOut(m_CtrlProgressContainer.GetMainView());

            ShowToolbarObenUnten(true);

            await FadeIn(m_MainParentCtrl);
            UpdateLayout();
        }


        public static Task<bool> FadeFromTo(View vw, double From, double To)
        {
            return (Task.FromResult<bool>(true));
        }
        public static void FadeFromTo_Immediate(View vw, double From, double To)
        {
        }
        /// <summary>
        /// Does nothing on a view that is already visible; otherwise makes it visible and runs the
        /// immediate fade from 0 to 1.
        /// </summary>
        public static void FadeIn_Immediate(View vw)
        {
            if (vw.IsVisible)
                return;
            vw.IsVisible = true;
            FadeFromTo_Immediate(vw, 0, 1);
        }
        /// <summary>
        /// An already visible view gets a completed true task. Otherwise the view becomes visible
        /// before the fade, and the fade's task is returned.
        /// </summary>
        public static Task<bool> FadeIn(View vw)
        {
            if (vw.IsVisible)
                return (Task.FromResult<bool>(true));
            vw.IsVisible = true;
            return (FadeFromTo(vw, 0, 1));
        }
        /// <summary>
        /// The fade runs before the view is hidden; a view that is already hidden is left
        /// untouched.
        /// </summary>
        public static void FadeOut_Immediate(View vw)
        {
            if (!vw.IsVisible)
                return;

            FadeFromTo_Immediate(vw, 1, 0);
            vw.IsVisible = false;
        }
        /// <summary>
        /// Returns the fade's result, or true at once for a view that is already hidden.
        /// </summary>
        public static async Task<bool> FadeOut(View vw)
        {
            if (!vw.IsVisible)
                return (true);
            var R = await FadeFromTo(vw, 1, 0);
            vw.IsVisible = false;
            return (R);
        }


        /// <summary>
        /// Reverse of ShowData: hides the toolbars, the progress view and the content, then shows
        /// the dialog area.
        /// </summary>
        public async Task ShowDialogCtrl()
        {

            ShowToolbarObenUnten(false);
            await FadeOut(m_CtrlProgressContainer.GetMainView());
            await FadeOut(m_MainParentCtrl);

            await FadeIn(m_DialogVerwaltung.GetMainView());
        }



        public async void ShowHtmlHilfe(ObbeNex.DocView.CBaseResourceStringReader HtmlReader)
        {
            await StartNewPage(new PageHtmlViewer(HtmlReader));
        }


        /// <summary>
        /// The Trace entry only appears while the trace file is in use.
        /// </summary>
        protected virtual void AddTraceMenu()
        {
            if (CTraceFile.Current.UseTraceFile)
            {
                AddMenuButton("Trace", () => ShowTrace(), false);
            }
        }
        protected virtual void AddProgrammInfoMenu()
        {
            AddMenuButton("Info", () => ShowProgrammInfo(), false);
        }


        /// <summary>
        /// Without an updater this returns a completed task; otherwise it passes this page and both
        /// flags to the updater's Starten.
        /// </summary>
        public virtual Task DoAktualisierungDirect(bool bResetAll, bool bIgnoreMeteredOderAusgeschaltet)
        {
            if (m_AktualisierungDirect == null)
                return (Task.FromResult<bool>(true));

            return m_AktualisierungDirect.Starten(this, bResetAll, bIgnoreMeteredOderAusgeschaltet);
        }

        /// <summary>
        /// Only offered when an updater exists and reports that it can update. The menu closes
        /// without animation before the dialog opens.
        /// </summary>
        protected virtual void AddAktualisierenMenu()
        {
            if (m_AktualisierungDirect != null && m_AktualisierungDirect.KannAktualisieren())
                AddMenuButton("Aktualisieren", () => ShowDialog(new ObbeNex.Base.CDialogAktualisiereJetztDirekt(this, m_AktualisierungDirect)), true);
        }

        protected virtual void AddMenueEintraege_Ende()
        {
        }
        /// <summary>
        /// Menu order: Aktualisieren, the page's entries, Info, Trace, then the end hook.
        /// PostAddMenuItems runs last, so overrides that add items should keep it after them.
        /// </summary>
        protected virtual void AddMenuButtons()
        {
            AddAktualisierenMenu();
            AddMenueEintraege();
            AddProgrammInfoMenu();
            AddTraceMenu();




            AddMenueEintraege_Ende();

            m_Menu.PostAddMenuItems();
        }


        /// <summary>
        /// A fresh menu is built on every click, so entries reflect the current state and earlier
        /// items never pile up.
        /// </summary>
        public void MenuButton_Clicked()
        {
            m_Menu = new ObbeNex.Base.CDialogMenuCtrl("Menü");
            AddMenuButtons();
            ShowDialog(m_Menu);
        }

        public async void ShowDialog(ObbeNex.Base.CDialogBaseCtrl dlg)
        {
            await m_DialogVerwaltung.ShowDialog(dlg);
        }



        public ObbeNex.Base.LabelButton AddShortcutTextButton(string Text, System.Action cmd)
        {
            return m_ToolbarUnten.AddShortcutTextButton(Text, cmd);
        }


        public void AddShortcutImageButton(ref ObbeNex.Base.CShortcutImage Btn, string ImgRes, System.Action cmd)
        {
            m_ToolbarUnten.AddShortcutImageButton(ref Btn, ImgRes, cmd);
        }
        public void AddShortcutImageButton(ref ObbeNex.Base.CShortcutImage Btn, ImageSource ImgSrc, System.Action cmd)
        {
            m_ToolbarUnten.AddShortcutImageButton(ref Btn, ImgSrc, cmd);
        }
        public ObbeNex.Base.CShortcutImage AddShortcutImageButton(string ImgRes, System.Action cmd)
        {
            return (m_ToolbarUnten.AddShortcutImageButton(ImgRes, cmd));
        }

        public ObbeNex.Base.CShortcutImage AddShortcutImageButton(ImageSource ImgRes, System.Action cmd)
        {
            return (m_ToolbarUnten.AddShortcutImageButton(ImgRes, cmd));
        }

        public static ObbeNex.Base.LabelButton CreateMenuButton(string Text, Action cmd)
        {
            var Btn = ObbeNex.Base.CCommon.CreateTextLabelButton(Text, cmd);
            Btn.TextColor = ObbeNex.Base.MFColors.m_MFBlau;
            Btn.BackgroundColor = Color.Transparent;
            Btn.VerticalOptions = LayoutOptions.Start;
            Btn.HorizontalOptions = LayoutOptions.FillAndExpand;
            Btn.HorizontalTextAlignment = TextAlignment.Center;
            return (Btn);
        }

        protected ObbeNex.Base.LabelButton AddMenuButton(string Text, T_MenuAction MenuAction, bool bImmediate = false)
        {
            return (AddMenuButton(m_Menu, Text, MenuAction, bImmediate));
        }
        /// <summary>
        /// The action is wrapped so the menu dialog is closed before it runs.
        /// </summary>
        protected ObbeNex.Base.LabelButton AddMenuButton(ObbeNex.Base.CDialogMenuCtrl Menu, string Text, T_MenuAction MenuAction, bool bImmediate = false)
        {
            var Btn = CreateMenuButton(Text,
                                          () => OnMenuButtonClicked(MenuAction, bImmediate));

            Menu.Add(Btn);
            return (Btn);
        }

        /// <summary>
        /// Builds a row with a check image and a label. Both the image and a tap anywhere on the
        /// row run the same command. An unchecked row gets an empty image name but the same size
        /// request, so its text lines up with checked rows.
        /// </summary>
        protected void AddMenuButtonCheck(string Text, T_MenuAction MenuAction, bool bChecked)
        {
            var btn1 = ObbeNex.Base.CCommon.CreateTextLabel(Text);
            btn1.VerticalOptions = LayoutOptions.Center;
            btn1.TextColor = ObbeNex.Base.MFColors.m_MFBlau;
            btn1.BackgroundColor = Color.Transparent;
            StackLayout lblblock = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = Color.Transparent };
            Command cmd = new Command(() => OnMenuButtonClicked(MenuAction, false));
            var ShortcutImageItem = ObbeNex.Base.CCommon.CreateShortcutImage(bChecked ? "Ok_blue.png" : "", cmd);
            ShortcutImageItem.BackgroundColor = Color.Transparent;
            ShortcutImageItem.HeightRequest = ObbeNex.Base.CCommon.DefaultListViewIconSize;
            ShortcutImageItem.WidthRequest = ObbeNex.Base.CCommon.DefaultListViewIconSize;
            lblblock.Children.Add(ShortcutImageItem);
            lblblock.Children.Add(btn1);
            lblblock.GestureRecognizers.Add(new TapGestureRecognizer { Command = cmd });
            StackLayout lblblock1 = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.Transparent };
            lblblock1.Children.Add(lblblock);

            m_Menu.Add(lblblock1);
        }



        /// <summary>
        /// Awaiting the close first means the action runs with the menu already gone, for example
        /// when it opens another dialog or page.
        /// </summary>
        protected async void OnMenuButtonClicked(T_MenuAction MenuAction, bool bImmediate = false)
        {
            await m_DialogVerwaltung.CloseDialog(bImmediate);
            MenuAction?.Invoke();
        }

        protected Label AddMenuLabel(string Text)
        {
            var btn = ObbeNex.Base.CCommon.CreateLabel(Text);
            m_Menu.Add(btn);
            return (btn);
        }

        /// <summary>
        /// The separator is a label holding a single space.
        /// </summary>
        protected void AddMenuSeparator()
        {
            AddMenuLabel(" ");
        }

        /// <summary>
        /// Default of 0 keeps the warning shortcut hidden.
        /// </summary>
        protected virtual int GetCountNotSync()
        {
            return (0);
        }

        /// <summary>
        /// The count picks singular or plural. For example, 1 gives "1 Element noch nicht
        /// synchronisiert" and 3 gives "3 Elemente noch nicht synchronisiert". A count of 0 shows
        /// nothing.
        /// </summary>
        protected virtual void OnShowNotSync()
        {
            int Count = GetCountNotSync();
            if (Count == 0)
                return;

            string Einzahl_Mehrzahl = (Count == 1) ? "Element" : "Elemente";
            string Meldung = string.Format("{0} {1} noch nicht synchronisiert", Count, Einzahl_Mehrzahl);
            DisplayAlert("Achtung", Meldung, "OK");
        }
        /// <summary>
        /// The ref field lets the toolbar create the warning button once and reuse it on later
        /// rebuilds. Its visibility then follows the current unsynchronised count.
        /// </summary>
        protected virtual void AddShortcutMenueEintraege()
        {
            m_ToolbarUnten.AddShortcutImageButton(ref m_BtnWarnung, "warnung_weiss.png", () => OnShowNotSync());

            UpdateBtnWarnung();
        }

        /// <summary>
        /// Can be called whenever the count may have changed; does nothing before the button
        /// exists.
        /// </summary>
        protected void UpdateBtnWarnung()
        {
            if (m_BtnWarnung != null)
                m_BtnWarnung.IsVisible = (GetCountNotSync() > 0);
        }

        protected virtual Task<bool> CanClosePage()
        {
            return Task.FromResult<bool>(true);
        }

        /// <summary>
        /// On failure, the message from the lock manager becomes the error result and the flag
        /// stays false.
        /// </summary>
        private ObbeNex.Base.CSuccessResult AquireLock()
        {
            string strLocked;
            if (!ObbeNex.Base.CDocumentLock.Current.TryAquireLock(m_strDocumentLockObject, out strLocked))
                return (ObbeNex.Base.CSuccessResult.Fehler(strLocked));
            m_bDocumentLockObjectLockAquired = true;
            return (ObbeNex.Base.CSuccessResult.OK(null));
        }

        /// <summary>
        /// StartNewPage calls this on the page being opened, before pushing it, so a page that is
        /// refused never holds the lock.
        /// </summary>
        public virtual Task<ObbeNex.Base.CSuccessResult> CanOpenPage()
        {
            return (Task.FromResult<ObbeNex.Base.CSuccessResult>(AquireLock()));
        }

        /// <summary>
        /// The flag is cleared before releasing, so a second call does nothing.
        /// </summary>
        private void ReleaseLock()
        {
            if (m_bDocumentLockObjectLockAquired)
            {
                m_bDocumentLockObjectLockAquired = false;
                ObbeNex.Base.CDocumentLock.Current.ReleaseLock(m_strDocumentLockObject);
            }
        }


        /// <summary>
        /// Runs after the page leaves the navigation stack: from CloseNow, from OnResume's pop to
        /// root, and from OnStopApplicationNow. Overrides must call base to release the lock.
        /// </summary>
        protected virtual void OnPostPoppedFromNavigation()
        {
            ReleaseLock();
        }


        /// <summary>
        /// The page is pushed with animation only when both the static and the per-call flag are
        /// true. A refusal shows the lock manager's message instead.
        /// </summary>
        public virtual async Task StartNewPage(PageBaseWithProgress NewPage, bool bWithAnimation = true)
        {
            var MayOpen = await NewPage.CanOpenPage();
            if (ObbeNex.Base.CSuccessResult.Success(MayOpen))
                await this.Navigation.PushAsync(NewPage, bStartCloseWithAnimation && bWithAnimation);
            else
                await this.DisplayAlert("Information", ObbeNex.Base.CSuccessResult.GetFehlermeldung(MayOpen), "OK");
        }


        /// <summary>
        /// By default the message hint is the runtime type name of the page.
        /// </summary>
        public virtual string GetCanTerminatedPageSafelyMsgHint()
        {
            return (GetType().Name);
        }

        /// <summary>
        /// Handlers are checked in list order. With an empty list, or when every handler agrees,
        /// the result is true and the message is empty.
        /// </summary>
        public virtual bool CanTerminatedPageSafely(out string Meldung)
        {
            foreach (var handler in CanTerminatedPageSafelyHandler)
            {
                if (!handler(out Meldung))
                    return (false);
            }

            Meldung = "";
            return (true);
        }

        /// <summary>
        /// Cleans up without navigating: clears the dialogs, runs the stop handlers, then releases
        /// the lock through the post-pop hook.
        /// </summary>
        public virtual void OnStopApplicationNow()
        {
            m_DialogVerwaltung.ClearDialogStack();
            foreach (var handler in OnStopApplicationNowHandler)
                handler();

            OnPostPoppedFromNavigation();
        }


        /// <summary>
        /// Pops the top page, which is expected to be this one; the assertion helper is called
        /// otherwise. Post-pop cleanup runs on whatever page was popped, and then
        /// CloseNowCompletedHandler is raised.
        /// </summary>
        protected virtual async Task CloseNow()
        {

            var poppedPage = await Navigation.PopAsync(bStartCloseWithAnimation);
            PageBaseWithProgress P = null;
            if (poppedPage is PageBaseWithProgress)
                P = poppedPage as PageBaseWithProgress;
            if (P == null || P != this)
                CObject.ASSERT(false);

            if (P != null)
                P.OnPostPoppedFromNavigation();


            CloseNowCompletedHandler?.Invoke(this, null);
        }

        /// <summary>
        /// The handler list is copied so handlers can change CanClosePageHandler while one is
        /// awaited. The flag is set only after every veto passes, so a refused close can be
        /// retried. It is set before CloseNow, so triggers that arrive during the pop are ignored.
        /// </summary>
        public virtual async Task OnPageSchliessen()
        {
            if (bOnPageSchliessenCalled)
                return;

            List<T_CanClosePageHandler> handlerlist = new List<T_CanClosePageHandler>();
            handlerlist.AddRange(CanClosePageHandler);
            foreach (var handler in handlerlist)
            {
                if (!await handler())
                    return;
            }

            if (await CanClosePage())
            {
                bOnPageSchliessenCalled = true;
                await CloseNow();
            }
        }



        protected virtual void AddMenueEintraege()
        {
        }
        protected virtual void AddContent(bool bIsHoriz, StackLayout Parent)
        {
        }

        /// <summary>
        /// With the default of false, the orientation is still tracked but the UI is not rebuilt
        /// when it changes.
        /// </summary>
        protected virtual bool BehandleOrientationChange()
        {
            return (false);
        }

        protected bool IstHorizontaleAusrichtung()
        {
            return (LastOrientation == T_Orientation.ORIENTATION_HORIZ);
        }

        protected virtual ObbeNex.Base.CDatenstandInfo GetDatenstandInfo()
        {
            return null;
        }
        /// <summary>
        /// Returns null when there is no data-status info or its last successful try is not valid;
        /// null hides the status label.
        /// </summary>
        public virtual string GetDatenstandTime()
        {
            ObbeNex.Base.CDatenstandInfo datenstand = GetDatenstandInfo();
            if (datenstand != null)
            {
                if (datenstand.IsValid_LastSuccessfulTry())
                    return datenstand.GetLastSuccessfulTryContent();
                else
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the whole content: layout, title, close button, then AddContent with the
        /// current orientation, and layout again. The label text is written only when it differs,
        /// for example "Stand: " followed by the returned time.
        /// </summary>
        protected virtual void UpdateUI()
        {
            m_MainParentCtrl.Children.Clear();
            UpdateLayout();
            UpdateTitle();
            m_BtnClosePage.IsVisible = m_bHasShortcutPageSchliessen;
            bool bHoriz = IstHorizontaleAusrichtung();

            AddContent(bHoriz, m_MainParentCtrl);

            UpdateLayout();

            var datenstand = GetDatenstandTime();
            m_LblDatenstand.IsVisible = (datenstand != null);
            if (m_LblDatenstand.IsVisible)
            {
                var s = "Stand: " + datenstand;
                if (m_LblDatenstand.Text != s)
                    m_LblDatenstand.Text = s;
            }
        }

        public void UpdateTitle()
        {
            m_ToolbarOben.UpdateTitle();
        }


        /// <summary>
        /// The progress view is shown before the worker starts, so SetProgress calls made from
        /// LadeDaten_CanBlock pass their visibility check. LadeDaten_CanBlock runs on the thread
        /// pool, while AfterLoadData_UITask, UpdateUI and ShowDataImmediate run after the await.
        /// For example, an 800×400 page is recorded as horizontal.
        /// </summary>
        protected virtual async Task Reload()
        {
            ShowProgress();
            await Task.Run(() =>
            {
                LadeDaten_CanBlock();
            });
            AfterLoadData_UITask();
            LastOrientation = (Width > Height) ? T_Orientation.ORIENTATION_HORIZ : T_Orientation.ORIENTATION_VERT;
            UpdateUI();
            ShowDataImmediate();
        }

        protected virtual Task OnAfterAppearing()
        {
            return (Task.FromResult(0));
        }


        /// <summary>
        /// Gives up the lock while the app is in the background; OnResume tries to take it back.
        /// </summary>
        public virtual void OnSleep()
        {
            ReleaseLock();
        }

        /// <summary>
        /// OnSleep gave up the lock. The page may only stay open if it can take the lock again. If
        /// not, the app shows a toast and goes back to the root page. That navigation is not
        /// awaited; the pages it removes get their post-pop cleanup, such as the lock release.
        /// </summary>
        public virtual void OnResume()
        {
            if (!m_bDocumentLockObjectLockAquired && !string.IsNullOrEmpty(m_strDocumentLockObject))       //Falls auf anderem Device während der gesperrten Zeit dieselbe Seite geöffnet wurde
            {
                if (!ObbeNex.Base.CSuccessResult.Success(AquireLock()))            //Kann nun nicht mehr gesperrt werden -> Rausschmeissen aus Seite
                {
                    PlattformSpecific.NotificationImpl.CNotificator.DoShowToast("Seite kann nicht reaktiviert werden da mittlerweile blockiert.", PlattformSpecific.NotificationImpl.ToastNotificatorDuration.Long);
                    // Skip(1) leaves the root page out, because it stays on the stack. The list is
                    // taken before PopToRootAsync changes the stack.
                    var Entfernt = Navigation.NavigationStack.Skip(1).OfType<PageBaseWithProgress>().ToList();
                    Navigation.PopToRootAsync();
                    foreach (var P in Entfernt)
                        P.OnPostPoppedFromNavigation();
                }
            }
        }
        /// <summary>
        /// Design and background colours are applied again on every appearance, before the reload.
        /// bOnAppearingCalled is set only once loading and OnAfterAppearing are done.
        /// </summary>
        protected override async void OnAppearing()
        {
            ObbeNex.Base.COSDesignHelper.InitCurrentDesign();
            m_MainParentCtrl.BackgroundColor = ObbeNex.Base.MFColors.m_ColorWindowBackground;
            m_MainPageContainer.BackgroundColor = ObbeNex.Base.MFColors.m_ColorWindowBackground;

            base.OnAppearing();
            await Reload();
            await OnAfterAppearing();
            bOnAppearingCalled = true;
        }

        /// <summary>
        /// Resetting the flag stops size changes while the page is hidden from triggering rebuilds.
        /// </summary>
        protected override void OnDisappearing()
        {
            m_DialogVerwaltung.ClearDialogStack();
            bOnAppearingCalled = false;
            base.OnDisappearing();
        }

        protected virtual void OnBehandleOrientationChange()
        {
            UpdateUI();
        }

        /// <summary>
        /// For example, a size of 400×800 followed by 800×400 switches to horizontal, and UpdateUI
        /// runs if BehandleOrientationChange returns true. Before appearing has finished, only the
        /// size is recorded, because Reload sets the orientation itself.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            SizeAllocated_Width = width;
            SizeAllocated_Height = height;
            base.OnSizeAllocated(width, height);
            if (bOnAppearingCalled)
            {
                {
                    var tmpOrient = (width > height) ? T_Orientation.ORIENTATION_HORIZ : T_Orientation.ORIENTATION_VERT;
                    if (tmpOrient != LastOrientation)
                    {
                        LastOrientation = tmpOrient;
                        if (BehandleOrientationChange())
                            OnBehandleOrientationChange();
                    }
                }
            }
        }

        protected virtual void LadeDaten_CanBlock()
        {
        }

        protected virtual void AfterLoadData_UITask()
        {
        }


        /// <summary>
        /// Walks nested layouts depth first, so children are laid out before their parent. Views
        /// that are not layouts are skipped.
        /// </summary>
        public static void UpdateLayoutContainer(Layout<View> l)
        {
            foreach (var v in l.Children)
            {
                if (v is Layout<View>)
                {
                    var vl = (Layout<View>)v;
                    UpdateLayoutContainer(vl);
                    vl.ForceLayout();
                }
            }
            l.ForceLayout();
        }

        /// <summary>
        /// Invalidates the page measure, then forces layout on the whole tree under the page
        /// container.
        /// </summary>
        public override void UpdateLayout()
        {
            InvalidateMeasure();
            UpdateLayoutContainer(m_MainPageContainer);
        }

        public async void ShowProgrammInfo()
        {
            await StartNewPage(new PageProgrammInformation());
        }
        private async void ShowTrace()
        {
            await StartNewPage(new PageShowTrace(CTraceFile.Current));
        }

        public Label GetUeberschriftLabel()
        {
            return (m_ToolbarOben.GetUeberschriftLabel());
        }

        public Task ToDo(string Zusatz = "")
        {
            return (DisplayAlert("Information", "ToDo " + Zusatz, "OK"));
        }



        public void CloseDialog(bool bImmediate = false)
        {
            m_DialogVerwaltung.CloseDialog(bImmediate);
        }



        /// <summary>
        /// Creates the button only on the first call, with this command, and adds the same instance
        /// again after each toolbar Clear. Later calls keep the original command.
        /// </summary>
        protected void AddAndCreateIfNotExistShortcut(ref ObbeNex.Base.CShortcutImage current, string _ImgRes, System.Action cmd)
        {
            if (current == null)
                current = m_ToolbarUnten.CreateShortcutImageButton(_ImgRes, cmd);
            m_ToolbarUnten.AddShortcut(current);
        }

        protected void AddAndCreateIfNotExistShortcut(ref ObbeNex.Base.LabelButton current, string _Text, System.Action cmd)
        {
            if (current == null)
                current = m_ToolbarUnten.CreateShortcutTextButton(_Text, cmd);
            m_ToolbarUnten.AddShortcut(current);
        }


        /// <summary>
        /// Binding "." passes the cell's BindingContext to Execute as the command parameter. The
        /// icon is chosen by the dark-mode state at the time of the call.
        /// </summary>
        public static void InitContextActions(Xamarin.Forms.ViewCell vwCell, Action<object> Execute)
        {
            var delAction = new MenuItem();
            delAction.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
            delAction.Command = new Xamarin.Forms.Command(Execute);
            delAction.Text = "Option";
            var Filename = (ObbeNex.Controls.CBackgroundForegroundDesignModeItem.IstDarkmode()) ? "options_white.png" : "options.png";
            delAction.IconImageSource = ObbeNex.Base.CShortcutImage.Converter.GetImageSource(Filename);
            vwCell.ContextActions.Add(delAction);
        }

        /// <summary>
        /// Does nothing without a progress control; the control must be visible, as after
        /// ShowProgress during Reload.
        /// </summary>
        public virtual void SetProgressIndeterminate(string MsgText)
        {
            if (m_CtrlProgressContainer == null)
                return;

            if (!m_CtrlProgressContainer.IsVisible)       //muss angezeigt werden und unsichtbare Controls wollen zu min 1% angezeigt werden
            {
                CObject.ASSERT(false);
                return;
            }
            m_CtrlProgressContainer.SetProgressIndeterminate(MsgText);
        }

        /// <summary>
        /// The parameter Current hides the static field Current inside this method. The position
        /// and count are passed unchanged to the progress control.
        /// </summary>
        public virtual void SetProgress(double Current, double Count, string strProgressText)
        {
            if (m_CtrlProgressContainer == null)
                return;

            if (!m_CtrlProgressContainer.IsVisible)       //muss angezeigt werden und unsichtbare Controls wollen zu min 1% angezeigt werden
            {
                CObject.ASSERT(false);
                return;
            }
            m_CtrlProgressContainer.SetProgress(Current, Count, strProgressText);
        }


        /// <summary>
        /// Looks up the image through the shared GetImageSourceFromName converter instance.
        /// </summary>
        public Xamarin.Forms.ImageSource GetGlobalImage(string strImg)
        {
            return (ObbeNex.ValueConverter.GetImageSourceFromName.Current.GetImageSource(strImg));
        }

    }
}
