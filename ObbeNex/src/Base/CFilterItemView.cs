/*
 * Builds the rows of a filter form inside a two-column Grid, with a label in column 0 and an
 * editor view in column 1. Each item is given the grid with SetGrid, reserves its row with
 * AddRowDefinition, and then places its views with CreateUI; ShowFilter later collapses or
 * restores that row. Setting m_bFilterChanged to true tells the parent page about an edit when
 * that page is a CFilterMainPage. The date-picker items edit the von and bis bounds of one
 * CZeitbereich shared with the Zeit filter, which offers preset ranges and shows the two date rows
 * only while free entry is selected. SaveState and ResetFromSavedState take and restore a snapshot
 * of each item's value.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
namespace ObbeNex.Base
{
    public abstract class CFilterItemView
    {
        public string m_Title;
        public bool _bFilterChanged = false;

        /// <summary>
        /// Only a true assignment notifies the parent, and only when the parent is a
        /// CFilterMainPage; assigning false just clears the flag without any callback.
        /// </summary>
        public bool m_bFilterChanged
        {
            get
            {
                return _bFilterChanged;
            }
            set
            {
                _bFilterChanged = value;
                if ( value &&  m_ParentPageBaseWithProgress is ObbeNex.Pages.CFilterMainPage)
                {
                    (m_ParentPageBaseWithProgress as ObbeNex.Pages.CFilterMainPage).OnFilterChanged();
                }
            }
        }

        protected ObbeNex.Pages.PageBaseWithProgress m_ParentPageBaseWithProgress;
        Grid m_ParentGrid = null;
        public int m_RowIndex;
        Xamarin.Forms.View _Content = null;
        Label _Label = null;
        /// <summary>
        /// The two row definitions are kept as fixed instances so ShowFilter can swap them at
        /// m_RowIndex by reference; the row of height 0 collapses it while the items stay in the
        /// grid.
        /// </summary>
        RowDefinition m_RowDefinitionVisible = new RowDefinition { Height = GridLength.Auto };
        RowDefinition m_RowDefinitionInvisible = new RowDefinition { Height = (GridLength)0 };

        public CFilterItemView(ObbeNex.Pages.PageBaseWithProgress _Parent, string _Title)
        {
            m_Title = _Title;
            m_ParentPageBaseWithProgress = _Parent;
        }

        protected Color GetContentBkColor()
        {
            return MFColors.m_MenuBk;
        }

        protected Color GetContentTextColor()
        {
            return MFColors.m_MenuBtnText;
        }

        public void SetGrid(Grid _grid)
        {
            m_ParentGrid = _grid;
        }

        /// <summary>
        /// Needs SetGrid first; the new row's index is the row count before adding, e.g. a grid
        /// that already has 3 rows gives m_RowIndex 3, so items get consecutive rows in the order
        /// this is called.
        /// </summary>
        public virtual void AddRowDefinition()
        {
            m_RowIndex = m_ParentGrid.RowDefinitions.Count;
            m_ParentGrid.RowDefinitions.Add(m_RowDefinitionVisible);
        }

        /// <summary>
        /// Column 0 (Auto) holds the label and column 1 (Star) the content, matching the column
        /// numbers used in CreateUI.
        /// </summary>
        public static void SetColDefinition(ColumnDefinitionCollection ColumnDefinitions)
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        }

        public virtual void AddFilter(List<CFilterItemView> FilterArray)
        {
            FilterArray.Add(this);
        }

        /// <summary>
        /// Created lazily so CreateContent runs once, on the first access from CreateUI or
        /// ShowFilter, and the same view is reused afterwards.
        /// </summary>
        Xamarin.Forms.View m_Content
        {
            get
            {
                if (_Content == null)
                {
                    _Content = CreateContent();
                }
                return _Content;
            }
        }

        Xamarin.Forms.Label m_Label
        {
            get
            {
                if (_Label == null)
                {
                    _Label = CCommon.CreateTextLabel(m_Title);
                }
                return _Label;
            }
        }

        public virtual void CreateUI()
        {
            m_ParentGrid.Children.Add(m_Label, 0, m_RowIndex);
            m_ParentGrid.Children.Add(m_Content, 1, m_RowIndex);
        }


        /// <summary>
        /// Touching m_Label and m_Content creates them if needed; the row index must already be
        /// valid, so AddRowDefinition has to run before this. The reference check avoids replacing
        /// the row when it already has the wanted definition.
        /// </summary>
        public virtual void ShowFilter(bool bShow)
        {
            m_Label.IsVisible = bShow;
            m_Content.IsVisible = bShow;
            RowDefinition r = bShow ? m_RowDefinitionVisible : m_RowDefinitionInvisible;
            if (m_ParentGrid.RowDefinitions[m_RowIndex] != r)
            {
                m_ParentGrid.RowDefinitions[m_RowIndex] = r;
            }
        }

        public abstract View CreateContent();
        public virtual void BuildFilter() { }
        public abstract void SaveState();
        public abstract void ResetFromSavedState();

        /// <summary>
        /// Changes the page that receives change notifications, dialogs and ShowData calls from now
        /// on.
        /// </summary>
        public void SetNewPageParent(ObbeNex.Pages.PageBaseWithProgress Page)
        {
            m_ParentPageBaseWithProgress = Page;
        }
    }

    /// <summary>
    /// Shows the current date as the text of a button; a click opens a date dialog, and the
    /// subclass decides which date is read and written.
    /// </summary>
    public abstract class CFilterItemView_DatePicker : CFilterItemView
    {
        protected CZeitbereich m_FreieEingabe;


        CStartButton m_Btn;
        T_Datum m_SavedDatum;

        protected abstract
        void OnDateSelected(T_Datum NewDate);

        protected abstract
        T_Datum GetCurrentValue();

        public CFilterItemView_DatePicker(ObbeNex.Pages.PageBaseWithProgress _Parent, CZeitbereich _FreieEingabe, string _Title) : base(_Parent, _Title)
        {
            m_FreieEingabe = _FreieEingabe;
        }

        /// <summary>
        /// m_Btn is created only here, and UpdateText writes to it, so UpdateText works only after
        /// the content has been created.
        /// </summary>
        public override View CreateContent()
        {
            m_Btn = new CStartButton("", DoSelDate, null);
            UpdateText();
            return m_Btn.GetMainView(null);
        }

        public void UpdateText()
        {
            m_Btn.m_Bezeichnung = GetCurrentValue().ToString();
        }

        /// <summary>
        /// Each click builds a new dialog, seeded with the current date, and subscribes the
        /// two-argument handler below to its OnChangedDate.
        /// </summary>
        void DoSelDate()
        {
            CDialogDatePicker Dialog = new CDialogDatePicker(m_ParentPageBaseWithProgress, GetCurrentValue(), m_Title);
            Dialog.OnChangedDate += OnDateSelected;
            m_ParentPageBaseWithProgress.ShowDialog(Dialog);
        }

        /// <summary>
        /// The order is: mark changed (which may notify the main page), write the date through the
        /// subclass, refresh the button text, then have the parent page show its data again.
        /// </summary>
        void OnDateSelected(object sender, T_Datum NewDate)
        {
            m_bFilterChanged = true;
            OnDateSelected(NewDate);
            UpdateText();
            m_ParentPageBaseWithProgress.ShowData();
        }

        /// <summary>
        /// Keeps a new T_Datum built from the current value instead of the live date object, which
        /// later edits through InitFrom would change.
        /// </summary>
        public override void SaveState()
        {
            m_SavedDatum = new T_Datum(GetCurrentValue());
        }

        /// <summary>
        /// Restores through the one-argument OnDateSelected, so it neither sets the changed flag
        /// nor calls ShowData; it needs SaveState to have run first.
        /// </summary>
        public override void ResetFromSavedState()
        {
            OnDateSelected(m_SavedDatum);
            UpdateText();
        }
    }

    public class CFilterItemView_DatePicker_FreieEingabeBis : CFilterItemView_DatePicker
    {
        public CFilterItemView_DatePicker_FreieEingabeBis(ObbeNex.Pages.PageBaseWithProgress _Parent, CZeitbereich _FreieEingabe) : base(_Parent, _FreieEingabe, "bis")
        {
        }

        protected override T_Datum GetCurrentValue()
        {
            return m_FreieEingabe.m_Bis;
        }

        protected override void OnDateSelected(T_Datum NewDate)
        {
            // InitFrom writes into the existing m_Bis object, so the Zeit filter and the other
            // picker, which share this range, see the new value.
            m_FreieEingabe.m_Bis.InitFrom(NewDate);
        }
    }

    public class CFilterItemView_DatePicker_FreieEingabeVon : CFilterItemView_DatePicker
    {
        public CFilterItemView_DatePicker_FreieEingabeVon(ObbeNex.Pages.PageBaseWithProgress _Parent, CZeitbereich _FreieEingabe) : base(_Parent, _FreieEingabe, "von")
        {
        }

        protected override T_Datum GetCurrentValue()
        {
            return m_FreieEingabe.m_Von;
        }

        protected override void OnDateSelected(T_Datum NewDate)
        {
            m_FreieEingabe.m_Von.InitFrom(NewDate);
        }
    }

    public class CFilterItemView_StringInput : CFilterItemView
    {
        Entry m_Entry;
        string m_SavedValue;

        /// <summary>
        /// Returns an empty string while m_Entry is null; since the constructor creates the entry,
        /// that case comes up only if it is cleared later.
        /// </summary>
        public string Text
        {
            get
            {
                if (m_Entry == null)
                    return "";
                return m_Entry.Text;
            }
            set
            {
                if (m_Entry == null)
                    return;
                m_Entry.Text = value;
            }
        }
        public CFilterItemView_StringInput(ObbeNex.Pages.PageBaseWithProgress _Parent, string _Title) : base(_Parent, _Title)
        {
            m_Entry = CCommon.CreateEntry("");
            // Every text change, including the one made by ResetFromSavedState when it alters the
            // text, sets the changed flag.
            m_Entry.TextChanged += OnEditorTextChanged;
        }

        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bFilterChanged = true;
        }

        public override View CreateContent()
        {
            return m_Entry;
        }

        public override void SaveState()
        {
            m_SavedValue = m_Entry.Text;
        }

        public override void ResetFromSavedState()
        {
            m_Entry.Text = m_SavedValue;
        }
    }


    public class CFilterItemView_Zeit : CFilterItemView_StringPicker
    {
        CZeitbereich m_FreieEingabe;
        CFilterItemView_DatePicker_FreieEingabeVon m_FilterZeitFreieEingabeVon;
        CFilterItemView_DatePicker_FreieEingabeBis m_FilterZeitFreieEingabeBis;
        /// <summary>
        /// A picker index maps straight to a position in this list, so the order of the Add calls
        /// sets what each index means; free entry is added last.
        /// </summary>
        List<CZeitbereich> m_Zeitbereiche = new List<CZeitbereich>();

        public CFilterItemView_Zeit(ObbeNex.Pages.PageBaseWithProgress _Parent) : base(_Parent, "Zeitbereich")
        {
            m_FreieEingabe = CZeitbereich.FreieEingabe();
            // Both date items receive the same m_FreieEingabe instance, so their edits land in the
            // range that is the last list entry.
            m_FilterZeitFreieEingabeVon = new CFilterItemView_DatePicker_FreieEingabeVon(_Parent, m_FreieEingabe);
            m_FilterZeitFreieEingabeBis = new CFilterItemView_DatePicker_FreieEingabeBis(_Parent, m_FreieEingabe);

            m_Zeitbereiche.Add(CZeitbereich.Gesamt());
            m_Zeitbereiche.Add(CZeitbereich.Heute());
            m_Zeitbereiche.Add(CZeitbereich.Gestern());
            m_Zeitbereiche.Add(CZeitbereich.DieseWoche());
            m_Zeitbereiche.Add(CZeitbereich.LetzteWoche());
            m_Zeitbereiche.Add(CZeitbereich.DieserMonat());
            m_Zeitbereiche.Add(CZeitbereich.LetzterMonat());
            m_Zeitbereiche.Add(CZeitbereich.DiesesQuartal());
            m_Zeitbereiche.Add(CZeitbereich.LetztesQuartal());
            m_Zeitbereiche.Add(CZeitbereich.DiesesJahr());
            m_Zeitbereiche.Add(CZeitbereich.LetztesJahr());
            m_Zeitbereiche.Add(m_FreieEingabe);
        }

        protected override void AddValues(List<string> Array)
        {
            foreach (var Zeitbereich in m_Zeitbereiche)
            {
                Array.Add(Zeitbereich.m_Text);
            }
        }

        /// <summary>
        /// Returns null for an index outside the list, e.g. -1 when nothing is selected.
        /// </summary>
        private CZeitbereich GetCurBereich()
        {
            if (m_SelectedIndex < 0 || m_SelectedIndex >= m_Zeitbereiche.Count)
            {
                return null;
            }
            return m_Zeitbereiche[m_SelectedIndex];
        }

        /// <summary>
        /// Picking a preset copies its bounds into the free-entry range and refreshes both date
        /// buttons, so a later switch to free entry starts from the last preset's dates; picking
        /// free entry keeps its own dates.
        /// </summary>
        protected override void OnSelectedValueChanged()
        {
            CZeitbereich C = GetCurBereich();
            if (C == null)
            {
                return;
            }
            if (!C.m_IstFreieEingabe)
            {
                m_FreieEingabe.m_Von.InitFrom(C.m_Von);
                m_FreieEingabe.m_Bis.InitFrom(C.m_Bis);
                m_FilterZeitFreieEingabeBis.UpdateText();
                m_FilterZeitFreieEingabeVon.UpdateText();
            }
            OnShowZeitbereich();
        }

        void OnShowZeitbereich()
        {
            bool bShow = false;
            CZeitbereich C = GetCurBereich();
            if (C != null)
            {
                bShow = C.m_IstFreieEingabe;
            }
            m_FilterZeitFreieEingabeVon.ShowFilter(bShow);
            m_FilterZeitFreieEingabeBis.ShowFilter(bShow);

        }
        /// <summary>
        /// The two date items go directly after this one in the list, von before bis.
        /// </summary>
        public override void AddFilter(List<CFilterItemView> FilterArray)
        {
            base.AddFilter(FilterArray);
            m_FilterZeitFreieEingabeVon.AddFilter(FilterArray);
            m_FilterZeitFreieEingabeBis.AddFilter(FilterArray);
        }
        /// <summary>
        /// After placing its own row, this hides the two date rows unless free entry is selected,
        /// so their grid and row index must already be set.
        /// </summary>
        public override void CreateUI()
        {
            base.CreateUI();
            OnShowZeitbereich();
        }

        /// <summary>
        /// With no valid selection every date counts as inside the range.
        /// </summary>
        public bool Enthaelt(T_Datum Datum)
        {
            CZeitbereich C = GetCurBereich();
            if (C == null)
            {
                return true;
            }
            return C.Enthaelt(Datum);
        }
    }
}
