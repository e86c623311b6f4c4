/*
 * Shows a month grid in a dialog without an OK button and reports a tapped day through
 * OnChangedDate. The nested CMonthCtrl forwards each grid selection to SelectGrid on its owning
 * dialog, and SelectGrid ignores selections flagged bIsKW. The touch effect is attached in OnShow
 * and removed in OnClose.
 */
using System;
using Xamarin.Forms.PlatformConfiguration;
using ObbeNex.Pages;
using Xamarin.Forms;



namespace ObbeNex.Base
{
    public class CDialogDatePicker : CDialogBaseCtrl
    {



        public class CMonthCtrl : CMonthGridBaseCtrl
        {
            CDialogDatePicker m_Parent;

            public CMonthCtrl(CDialogDatePicker _Parent, T_Datum Datum) : base(_Parent.m_ParentPage, Datum)
            { m_Parent = _Parent; }
            protected override void OnSelectGrid(T_Datum curDatum, bool bIsKW)
            {
                m_Parent.SelectGrid(curDatum, bIsKW);
            }
        }

        CMonthCtrl m_MonthCtrl;
        public event EventHandler<T_Datum> OnChangedDate;
        PageBaseWithProgress m_ParentPage;

        public CDialogDatePicker(PageBaseWithProgress _ParentPage, T_Datum Datum, string _Title = "Datum wählen") : base( _Title, true)
        {
            // Must run before CMonthCtrl is built, because its base constructor reads
            // _Parent.m_ParentPage.
            m_ParentPage = _ParentPage;
            m_MonthCtrl = new CMonthCtrl(this, Datum);
            Add(m_MonthCtrl);
        }
        public override bool HasOKButton() => false;
        public void SelectGrid(T_Datum curDatum, bool bIsKW)
        {
            // A selection with bIsKW true raises nothing, so only day taps reach subscribers.
            if (bIsKW) return;
                OnChangedDate?.Invoke(this, curDatum);
        }

        public override void OnClose()
        {
            m_MonthCtrl.RemoveTouchEffekt();
        }

        public override void OnShow()
        {
            m_MonthCtrl.AddTouchEffekt();
        }

    }

}
