/*
 * Generic tab showing a searchable list whose rows can be checked, in multi-select or
 * single-select mode. Data is loaded once by InitDataBk on a background path through the
 * subclass's LoadDataInBK. InitContent then adds the selection-count label under the list, and
 * UpdateUI applies any preset selection by matching row texts. Rows report checks to the shared
 * CLabelCurrentSelections, and GetSelectedItems returns checked rows in the order they were
 * checked.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.DataTemplates;
using PlattformSpecific.NotificationImpl;
using ObbeNex.Pages;

namespace ObbeNex.Controls
{
    public abstract class CTabHeaderCtrlItem_ListViewForSelection<T> : CTabHeaderCtrlItem_ListViewMitSuche<T>, ILabelCurrentSelectionsParent
        where T : CListViewItemForSelection
    {
        /// <summary>
        /// When false, SetCheck clears all rows before applying the new state.
        /// </summary>
        protected bool m_bModeMultiSelection = true;
        /// <summary>
        /// Texts to pre-check. Set before UpdateUI and cleared at the end of UpdateUI.
        /// </summary>
        private IList<string> m_InitialeSelection;
        protected List<T> m_Data;
        protected CSuccessResult m_LoadingSuccess;
        protected CLabelCurrentSelections m_LabelCurrentSelections;
        protected PageBaseWithProgress m_Parent;
        protected abstract CSuccessResult LoadDataInBK(List<T> Result);

        public CTabHeaderCtrlItem_ListViewForSelection(PageBaseWithProgress _Parent, String _Title, String _IconID) : base(_Title, _IconID)
        {
            m_Parent = _Parent;
            m_LabelCurrentSelections = new CLabelCurrentSelections(this);
        }
        public override bool NeedsDataProcessingInBackground()
        {
            return true;
        }
        public override void InitDataBk()
        {
            // Loads only once; later calls keep the existing list and result.
            if (m_Data == null)
            {
                m_Data = new List<T>();
                m_LoadingSuccess = LoadDataInBK(m_Data);
            }
        }

        protected override IList<T> GetBaseDataArray()
        {
            return m_Data;
        }

        protected override CSuccessResult HabeDatenGeladen()
        {
            return m_LoadingSuccess;
        }

        protected override DataTemplate CreateDataTemplate()
        {
            return DataTemplate_SimpleTextMitCheckbox.Create();
        }
        /// <summary>
        /// In single-select mode a tap on an already checked row first deselects it, and the toggle
        /// then checks it again. The row stays selected, and tapping another row moves the
        /// selection there.
        /// </summary>
        protected virtual void SetCheck(T Item, T_SelectAll Mode)
        {
            if (!m_bModeMultiSelection)
            {
                OnSelectAll(T_SelectAll.DeselectAll);
            }
            Item.SetCheck(Mode);
        }

        protected override void Execute(T Item)
        {
            SetCheck(Item, T_SelectAll.ToggleAll);
        }

        protected override void InitContent(StackLayout Parent)
        {
            base.InitContent(Parent);
            m_LabelCurrentSelections.UpdateText();
            Parent.Children.Add(m_LabelCurrentSelections.GetMainView());
        }

        public void OnSelectAll(T_SelectAll Mode)
        {
            foreach (T i in m_Data)
            {
                i.SetCheck(Mode);
            }
        }

        public PageBaseWithProgress GetParent()
        {
            return m_Parent;
        }

		/// <summary>
		/// While a preset selection is still pending, selection is decided by text match against
		/// the preset list instead of the row flags. GetSelectedItems therefore reflects the preset
		/// even before UpdateUI applies it.
		/// </summary>
		private bool IsChecked(T Item)
		{
			if (m_InitialeSelection != null)
			{
				String Text = Item.GetText();
				foreach (String strSel in m_InitialeSelection)
				{
					if (Text.Equals(strSel))
					{
						return true;
					}
				}
				return false;
			}
			return Item.m_ListItemChecked;
		}
        public List<T> GetSelectedItems()
        {
			List<T> Items = new List<T>();
			if (m_Data != null)
			{
				foreach (T i in m_Data)
				{
					if (IsChecked(i))
					{
						Items.Add(i);
					}
				}

				// Orders by check sequence number. Rows matched only through a pending preset may
				// still carry 0 and then sort first.
				Items.Sort(CListViewItemForSelection.CompareLfdNrChecked);
			}
			return Items;
        }
		
        public virtual string GetEmptyDataFehlertext()
        {
            return "Bitte wählen Sie einen Eintrag";
        }
        public virtual bool HasData(out string Fehlermeldung)
        {
            Fehlermeldung = "";
            // Relies on the running counter rather than scanning the rows.
            if (m_LabelCurrentSelections == null || m_LabelCurrentSelections.CurrentCount == 0)
            {
                Fehlermeldung = GetEmptyDataFehlertext();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the selected texts, in check order, to the caller's list without clearing it
        /// first.
        /// </summary>
        public void InitFromSel(IList<String> Array)
        {
            List<T> SelItems = GetSelectedItems();
            foreach (T it in SelItems)
            {
                CListViewItemForSelection Item = (CListViewItemForSelection)it;
                Array.Add(Item.GetText());
            }
        }

        public void SetInitialeSelection(IList<string> _InitialeSelection)
        {
            m_InitialeSelection = _InitialeSelection;
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
			if (m_InitialeSelection != null && m_InitialeSelection.Count > 0 && m_Data != null)
			{
                int IndexFirstSel = -1;
                foreach (string strSel in m_InitialeSelection)
				{
					bool Found = false;
                    // Only the first row whose text matches is checked for each preset string.
                    for (int i = 0; i < m_Data.Count; i++)
					{
                        T Item = m_Data[i];
                        if (Item.GetText().Equals(strSel))
						{
							SetCheck(Item, T_SelectAll.SelectAll);
							Found = true;
                            if (IndexFirstSel < 0)
                            {
                                IndexFirstSel = i;
                            }
                            else
                            {
                                // Keeps the smallest matching index. For presets ["b","a"] over
                                // rows [a,b,c], "b" sets 1, "a" lowers it to 0, and the list
                                // scrolls to row a.
                                IndexFirstSel = Math.Min(IndexFirstSel, i);
                            }
                            break;
						}
					}
					OnInitialSelectionFound(strSel, Found);
				}

                if (IndexFirstSel >= 0)
                {
                    // The scroll is delayed to give the list time to populate. Returning false
                    // makes the timer fire only once.
                    Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                    {
                        m_ListView.ScrollTo(m_Data[IndexFirstSel], ScrollToPosition.Center, false);
                        return false;
                    });
                }
            }
            // Clearing the preset makes IsChecked fall back to the row flags and stops a later
            // UpdateUI from applying the preset again.
            m_InitialeSelection = null;
		}

	    protected virtual void OnInitialSelectionFound(string strSel, bool InitialSelectionFound)
	    {
		    if (!InitialSelectionFound)
		    {
			    CNotificator.DoShowToast(strSel + " nicht gefunden", ToastNotificatorDuration.Short);
		    }
	    }
    }
}
