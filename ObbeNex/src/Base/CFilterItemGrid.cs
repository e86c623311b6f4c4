/*
 * Arranges a list of filter views in one grid inside a vertical scroll view and forwards
 * page-level operations to each of them. InitDataBk builds every filter and lays out the grid's
 * rows and columns. UpdateUI creates the views' UI on its first call only. The remaining members
 * loop over the list to pass on the page, the saved state and the changed flag.
 */
namespace ObbeNex.Base
{
    using ObbeNex.Pages;
    using System.Collections.Generic;
    using Xamarin.Forms;
    public class CFilterItemGrid
    {
        Grid m_Grid = new Grid();
        ScrollView m_MainContent;
        public List<CFilterItemView> m_FilterArray = new List<CFilterItemView>();
        bool bFirstCallUpdateUI = true;

        public CFilterItemGrid()
        {
            m_Grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions   = LayoutOptions.FillAndExpand,
            };
            m_MainContent = new ScrollView()
            {
                Content = m_Grid,
                Orientation = ScrollOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions   = LayoutOptions.FillAndExpand,
            };
        }

        public View GetMainView() { return m_MainContent; }

        public bool NeedsDataProcessingInBackgroundMain()
        {
            // True while the grid has no row definitions yet.
            return m_Grid.RowDefinitions.Count == 0;
        }


        public void InitDataBk()
        {
            // All filters are built before any of them is attached to the grid.
            foreach (CFilterItemView ctrl in m_FilterArray)
            {
                ctrl.BuildFilter();
            }

            foreach (CFilterItemView ctrl in m_FilterArray)
            {
                ctrl.SetGrid(m_Grid);
                ctrl.AddRowDefinition();
            }

            CFilterItemView.SetColDefinition(m_Grid.ColumnDefinitions);
        }

        public void UpdateUI()
        {
            // Later calls do nothing, so the UI is created once per instance.
            if (bFirstCallUpdateUI)
            {
                bFirstCallUpdateUI = false;

                foreach (CFilterItemView ctrl in m_FilterArray)
                {
                    ctrl.CreateUI();
                }
            }
        }

        public bool m_bFilterChanged
        {
            // Reads true if any filter reports a change. Setting assigns the same value to every
            // filter, for example false to clear all of them.
            get
            {
                foreach (CFilterItemView ctrl in m_FilterArray)
                {
                    if (ctrl.m_bFilterChanged)
                        return true;
                }
                return false;
            }
            set
            {
                foreach (CFilterItemView ctrl in m_FilterArray)
                {
                    ctrl.m_bFilterChanged = value;
                }
            }
        }
        public void SetNewPageParent(PageBaseWithProgress Page)
        {
            foreach (CFilterItemView ctrl in m_FilterArray)
            {
                ctrl.SetNewPageParent(Page);
            }
        }

        public void SaveState()
        {
            foreach( CFilterItemView ctrl in m_FilterArray)
            {
                ctrl.SaveState();
            }
        }

        public void ResetFromSavedState()
        {
            foreach (CFilterItemView ctrl in m_FilterArray)
            {
                ctrl.ResetFromSavedState();
            }
        }

    }
}
