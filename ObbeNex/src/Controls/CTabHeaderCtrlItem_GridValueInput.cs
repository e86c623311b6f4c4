/*
 * Tab item for input forms: a CGridValueInput of labelled rows inside a scroll view, set as the
 * tab content already in the constructor. Subclasses add rows through AddInput and
 * AddTrennungslinie and implement CheckData, whose result HasData turns into pass or fail with a
 * message. The picker helper wraps the setter so that every choice refreshes the labels on the UI
 * thread.
 */
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public abstract class CTabHeaderCtrlItem_GridValueInput : CTabHeaderCtrlItem, ITabbedDialogBaseTab
    {
        protected PageBaseWithProgress m_Parent;
        /// <summary>
        /// Created by the field initializer, so it exists before the constructor body places it in
        /// the scroll view.
        /// </summary>
        protected CGridValueInput m_MainGrid = new CGridValueInput();

        public CTabHeaderCtrlItem_GridValueInput(PageBaseWithProgress _Parent, string _Title, string _IconID)
            : base(_Title, _IconID)
        {
            m_Parent = _Parent;
            ScrollView SC = new ScrollView() { };
                        SC.HorizontalOptions = LayoutOptions.FillAndExpand;
                        SC.VerticalOptions = LayoutOptions.FillAndExpand;
                        SC.Content = m_MainGrid;
                        m_Content = SC;
        }

        public CValueInputHelper AddInput(string _TitleLabel, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct _ShowInputFct = null)
        {
            return m_MainGrid.AddInput(_TitleLabel, GetTextFct, OnClickedFct, _ShowInputFct);
        }

        public void AddTrennungslinie(bool bBeiNamen, bool bBeiEingabe)
        {
            m_MainGrid.AddTrennungslinie(bBeiNamen, bBeiEingabe);
        }

        // *** Helper ***

        public CTabHeaderCtrlItem GetTab()
        {
            return this;
        }

        // ITabbedDialogBaseTab members
        public abstract string CheckData();

        // ITabbedDialogBaseTab members
        public bool HasData(out string Fehlermeldung)
        {
            // An empty or null CheckData result means the data is complete; otherwise the message
            // gets a prefix, e.g. "Name" becomes "Bitte prüfen: Name".
            string Help = CheckData();
            if(string.IsNullOrEmpty(Help)) {
                Fehlermeldung = "";
                return true;
            }
            Fehlermeldung = "Bitte prüfen: " + Help;
            return false;
        }

        // ITabbedDialogBaseTab members
        public bool NeedData()
        {
            // Always reports that this tab needs data.
            return true;
        }

        protected virtual void UpdateLabel()
        {
            m_MainGrid.UpdateLabel();
        }
        /// <summary>
        /// Queued on the UI thread so it can be called from non-UI callbacks; UpdateLabel is
        /// virtual so subclasses can refresh more than the grid.
        /// </summary>
        protected void OnChanged()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                UpdateLabel();
            });
        }

        protected void OnClickedHelper_StringPicker(string Title, string[] _Texte, int[] _Values, int Value, T_SetPickerValue SetPickerValue, T_SetPickerValueFilter SetPickerValueFilter = null)
        {
            // The chosen value is stored through SetPickerValue first, and only then are the
            // labels refreshed through OnChanged.
            m_MainGrid.OnClickedHelper_StringPicker(m_Parent, Title, _Texte, _Values, Value, e => { SetPickerValue(e); OnChanged(); }, SetPickerValueFilter);
        }
    }
}
