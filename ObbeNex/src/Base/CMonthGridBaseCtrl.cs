/*
 * Wraps a month-grid control of type CMonthGridBaseCtrlBase in a ContentView and forwards
 * navigation, selection, touch and redraw calls to it. The inner control is built by a virtual
 * factory during construction. Its grid-selection and holiday callbacks go to virtual methods that
 * do nothing or answer false here, so subclasses supply that behaviour by overriding them. Update
 * notifications from the inner control are passed on to outside listeners through
 * m_OnUpdateMonthGridCtrl.
 */
using Xamarin.Forms;

using ObbeNex.XMLHelper;
using ObbeNex.Pages;
using SkiaSharp;

namespace ObbeNex.Base
{
    public class CMonthGridBaseCtrl : ContentView
    {
        CMonthGridBaseCtrlBase m_Ctrl;
        public System.Action m_OnUpdateMonthGridCtrl;
        public CMonthGridBaseCtrl(PageBaseWithProgress _Parent, T_Datum _Datum)
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            Padding = 0;

            // CreateMonthGridBaseCtrlBase is virtual and called from this constructor, so an
            // override runs before the derived class's own constructor body has set its fields.
            m_Ctrl = CreateMonthGridBaseCtrlBase(_Parent, _Datum);
            Content = m_Ctrl;

            m_Ctrl.m_OnSelectGridFct += OnSelectGrid;
            m_Ctrl.m_IstPartiellerFeiertag += IstPartiellerFeiertag;
            m_Ctrl.m_IstFeiertag += IstFeiertag;

            m_Ctrl.m_OnUpdateMonthGridCtrl += OnUpdateMonthGridCtrl;
        }

        protected virtual CMonthGridBaseCtrlBase CreateMonthGridBaseCtrlBase(PageBaseWithProgress _Parent, T_Datum _Datum)
        {
            return new CMonthGridBaseCtrlBase(_Parent, this, _Datum);
        }

        /// <summary>
        /// The current date and the selection range are read live from the inner control each time,
        /// not cached here.
        /// </summary>
        public T_Datum m_CurrentDatum { get { return m_Ctrl.m_CurrentDatum; } }
        public T_Datum m_SelectionStart { get { return m_Ctrl.m_SelectionStart; } }
        public T_Datum m_SelectionEnde { get { return m_Ctrl.m_SelectionEnde; } }

        public void OnUpdateMonthGridCtrl()
        {
            m_OnUpdateMonthGridCtrl?.Invoke();
        }

        protected virtual void OnSelectGrid(T_Datum curDatum, bool bIsKW) {}
        protected virtual bool IstPartiellerFeiertag(T_Datum Datum) { return false; }
        protected virtual bool IstFeiertag(T_Datum Datum) { return false; }
        public void GoTo(T_Datum gridDate)
        {
            m_Ctrl.GoTo(gridDate);
        }

        public void AddTouchEffekt()
        {
            m_Ctrl.AddTouchEffekt();
        }

        public void RemoveTouchEffekt()
        {
            m_Ctrl.RemoveTouchEffekt();
        }

        public void UpdateMonthGridCtrl()
        {
            m_Ctrl.UpdateMonthGridCtrl();
        }

        /// <summary>
        /// Selection state travels as a CDoSelDateData built from the inner control, and
        /// UpdateSelectionFrom applies such an object back to it.
        /// </summary>
        public CDoSelDateData GetDataForDoSelDate()
        {
            return new CDoSelDateData(m_Ctrl);
        }

        public void UpdateSelectionFrom(CDoSelDateData Data)
        {
            m_Ctrl.UpdateSelectionFrom(Data);
        }

        public void InvalidateSurface()
        {
            m_Ctrl.InvalidateSurface();
        }
    }
}
