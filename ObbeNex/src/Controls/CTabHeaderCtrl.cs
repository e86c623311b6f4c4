/*
 * Manages a group of tabs for a page: an optional horizontal, scrollable row of tab headers at the
 * top of m_Main, with the current tab's content below it. OnTabChanged runs a switch: it asks the
 * old tab CanLeave, hides it, and shows the new tab. On a first visit it loads data with
 * OnFirstEnterPage and UpdateCurrentSchrittData; later visits go through ReEnterTab. Tabs that ask
 * for it get their data work run in the background while the parent page shows its progress view.
 * Header texts appear only in text mode with more than one tab; in icon mode the tabs go into the
 * parent's shortcut menu. m_CurTab is shared by all methods, and DoFirstInitAllTabs swaps it
 * temporarily.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace ObbeNex.Controls
{
    public class CTabHeaderCtrl
    {
        protected StackLayout m_Main;

        protected StackLayout m_TabTextListe;
        protected ScrollView m_TabTextListeScrollView;

        private PageBaseWithProgress m_Parent;

        public List<CTabHeaderCtrlItem> m_TabArray;
        public CTabHeaderCtrlItem m_CurTab;
        public T_ShowTabAs m_ShowTab;

        public CTabHeaderCtrl(List<CTabHeaderCtrlItem> _TabArray, CTabHeaderCtrlItem _CurTab, PageBaseWithProgress _Parent, T_ShowTabAs _ShowTab = T_ShowTabAs.Text)
        {
            m_Parent = _Parent;
            m_ShowTab = _ShowTab;
            // The parent keeps this callback in its list; AddToShortcutMenu only does work in icon
            // mode with more than one tab.
            m_Parent.m_AddToShortcutMenuFctArray.Add(AddToShortcutMenu);

            m_TabTextListe = new StackLayout { Orientation = StackOrientation.Horizontal };
            m_TabTextListeScrollView = new ScrollView() { Content = m_TabTextListe,  Orientation = ScrollOrientation.Horizontal };
            m_TabTextListeScrollView.HorizontalOptions = LayoutOptions.FillAndExpand;

            m_Main = new StackLayout { Orientation = StackOrientation.Vertical };
            m_Main.HorizontalOptions = LayoutOptions.FillAndExpand;
            m_Main.VerticalOptions = LayoutOptions.FillAndExpand;
            m_Main.Children.Add(m_TabTextListeScrollView);

            m_TabArray = _TabArray;
            // When _CurTab is null, the first tab in the list becomes the start tab; every tab's
            // click is routed into OnTabChanged.
            foreach (var Tab in m_TabArray)
            {
                if (_CurTab == null)
                {
                    _CurTab = Tab;
                }
                Tab.OnClick += () =>
                {
                    OnTabChanged(Tab);
                };
            }
            SetTabs();
            // m_CurTab is still null here, so the CanLeave check is skipped for the start tab;
            // OnTabChanged is async void, so the constructor returns before data loading finishes.
            OnTabChanged(_CurTab);
        }

        /// <summary>
        /// Only tabs that already have content are told to reload.
        /// </summary>
        internal void OnReload()
        {
            foreach (var item in m_TabArray)
            {
                if (item.m_Content != null)
                {
                    item.OnReload();
                }
            }
        }

        void AddToShortcutMenu()
        {
            if (ShowHeaderTabIcons())
            {
                foreach (var item in m_TabArray)
                {
                    if (!item.AddToShortcutMenu(m_Parent))
                    {
                        // A tab that cannot be added triggers an assertion, and the loop goes on
                        // with the remaining tabs.
                        CObject.ASSERT(false);
                    }
                }

                UpdateTabs();
            }
        }

        /// <summary>
        /// Keeps the header scroll view and removes everything after it; e.g. children [header,
        /// content] give index 0, and removal at 1 repeats until one child is left. Without the
        /// header in m_Main, all children are cleared.
        /// </summary>
        void ClearTabContent()
        {
            int index = m_Main.Children.IndexOf(m_TabTextListeScrollView);
            if (index >= 0)
            {
                while(m_Main.Children.Count > index + 1)
                {
                    m_Main.Children.RemoveAt(index + 1);
                }
            }
            else
            {
                m_Main.Children.Clear();
            }
        }

        /// <summary>
        /// Adds header entries to m_TabTextListe, which the scroll view holds, while
        /// ClearTabContent empties the area below the header.
        /// </summary>
        void SetTabs()
        {
            if (ShowHeaderTabTexte())
            {
                ClearTabContent();
                foreach (CTabHeaderCtrlItem Tab in m_TabArray)
                {
                    if (!Tab.AddToTabCtrl(m_TabTextListe))
                    {
                        CObject.ASSERT(false);
                    }
                }
                UpdateTabs();
            }
        }

        /// <summary>
        /// Each tab still flagged for first entry is made current for a moment, because InitDataBk
        /// works on m_CurTab, not on the tab passed in. Tabs load one after another, and the
        /// previous current tab is restored after each; no content is added to m_Main here.
        /// </summary>
        public async Task DoFirstInitAllTabs()
        {
            foreach (CTabHeaderCtrlItem Tab in m_TabArray)
            {
                if (Tab.m_bFirstEnterPage)
                {
                    CTabHeaderCtrlItem OldCurTab = m_CurTab;
                    m_CurTab = Tab;
                    UpdateTabs();
                    Tab.OnFirstEnterPage();
                    await UpdateCurrentSchrittData(Tab);
                    m_CurTab = OldCurTab;
                    UpdateTabs();
                }
            }
        }

        /// <summary>
        /// Marks only the tab equal to m_CurTab as selected and all others as not selected.
        /// </summary>
        void UpdateTabs()
        {
            foreach (var Tab in m_TabArray)
            {
                Tab.UpdateSelState(Tab == m_CurTab);
            }
        }

        /// <summary>
        /// Every tab is prepared before m_Main is attached, so it must run once per Parent.
        /// </summary>
        public void AddContentToAssistent(StackLayout Parent)
        {
            foreach (var Tab in m_TabArray)
            {
                Tab.PrepareAddContentToAssistent();
            }
            Parent.Children.Add(GetMainView());
        }

        /// <summary>
        /// async void, so the click handler and the constructor cannot await it. If CanLeave fails,
        /// the switch stops: the old tab stays current and visible, and a message is shown only
        /// when it is not blank.
        /// </summary>
        public virtual async void OnTabChanged(CTabHeaderCtrlItem Tab)
        {
            if (m_CurTab != null)
            {
                CSuccessResult KannVerlassen = await m_CurTab.CanLeave();
                if (!CSuccessResult.Success(KannVerlassen))
                {
                    if (!string.IsNullOrWhiteSpace(KannVerlassen.Fehlermeldung))
                    {
                        await CSuccessResult.ShowFehlermeldung(KannVerlassen, m_Parent);
                    }
                    return;
                }
                m_CurTab.OnHide();
            }
            m_CurTab = Tab;

            // Read before OnFirstEnterPage runs, so the branching below follows the tab's state at
            // entry and not whatever that call leaves.
            bool bFirstEnterPageAlreadySet = m_CurTab.m_bFirstEnterPage;
            if (bFirstEnterPageAlreadySet)
            {
                m_CurTab.OnFirstEnterPage();
            }
            UpdateTabs();

            ClearTabContent();
            // Runs after OnFirstEnterPage, which for some items creates m_Content
            // (CTabHeaderCtrlItem_FrameContentList builds it there).
            if (m_CurTab.m_Content != null)
            {
                m_CurTab.AddTabContent(m_Main);
            }

            if (bFirstEnterPageAlreadySet)
            {
                // Exceptions from the first data load are caught and reported so the tab is still
                // shown and focused.
                try
                {
                    await UpdateCurrentSchrittData();
                }
                catch (System.Exception ex)
                {
                    // Switches the parent back to its data view, since a failure inside InitDataBk
                    // skips its own ShowData call and would leave the progress view up.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowData();
                    });
                    await CSuccessResult.ShowFehlermeldung(CSuccessResult.Fehler(ex.Message), m_Parent);
                }
            }
            else
            {
                await ReEnterTab();
            }
            m_CurTab.OnShow();

            // Beim Erstaufruf des Dialoges bekommt der FullEditor den Focus nicht. 
            // Deshalb versuche ich es nach 250 ms erneut....
            Device.StartTimer(System.TimeSpan.FromMilliseconds(250), () =>
            {
                // m_CurTab is read when the timer fires, so if another tab became current in the
                // 250 ms, that tab gets the focus; returning false makes the timer fire only once.
                m_CurTab.InitFocus();
                return false;
            });
        }

        /// <summary>
        /// With false nothing happens. With true, the progress view is queued, the current tab's
        /// InitDataBk runs on a thread-pool thread via Task.Run, and the data view is queued after
        /// it finishes; the two UI calls are queued and not awaited.
        /// </summary>
        public async Task InitDataBk(bool bNeedDataProcessingInBK)
        {
            if (bNeedDataProcessingInBK)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowProgress();
                });
                await Task.Run(() =>
                {
                    m_CurTab.InitDataBk();
                });
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowData();
                });
            }
        }

        public async Task ReEnterTab()
        {
            // The tab decides whether re-entry needs background work; OnReEnter runs after any
            // such work has finished.
            await InitDataBk(m_CurTab.NeedsDataProcessingInBackground_ReEnterTab());
            m_CurTab.OnReEnter();
        }

        public Task UpdateCurrentSchrittData()
        {
            return UpdateCurrentSchrittData(m_CurTab);
        }

        public async Task UpdateCurrentSchrittData(CTabHeaderCtrlItem Tab)
        {
            // The flag comes from Tab, but InitDataBk runs m_CurTab's work, so callers that pass
            // another tab must make it current first, as DoFirstInitAllTabs does.
            await InitDataBk(Tab.NeedsDataProcessingInBackground());
            Tab.UpdateUI();
        }

        public View GetMainView()
        {
            return m_Main;
        }

        void ShowProgress()
        {
            m_Parent.ShowProgress();
        }

        /// <summary>
        /// With one tab no header row is built, e.g. a list of 1 in text mode gives false.
        /// </summary>
        protected virtual bool ShowHeaderTabTexte()
        {
            return m_ShowTab == T_ShowTabAs.Text && m_TabArray.Count() > 1;
        }

        protected virtual bool ShowHeaderTabIcons()
        {
            return m_ShowTab == T_ShowTabAs.Icon && m_TabArray.Count() > 1;
        }

        void ShowData()
        {
            // Unlike ShowProgress this uses the parent's immediate data display.
            m_Parent.ShowDataImmediate();
        }

        public void InitFocus()
        {
            m_CurTab?.InitFocus();
        }
    }


}
