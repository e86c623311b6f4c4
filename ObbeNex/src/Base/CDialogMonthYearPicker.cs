/*
 * Lets the user pick a month and a year on two side-by-side wheels and, on OK, raises OnSelDate
 * with the first day of that month. Wheel indices are offsets: the month wheel is zero-based and
 * the year wheel counts from ErstesJahrInListe.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;
using ObbeNex.Pages;
using Xamarin.Forms;
using ObbeNex.Controls;

namespace ObbeNex.Base
{
    public class CDialogMonthYearPicker : CDialogBaseCtrlWithPicker
    {
        PageBaseWithProgress m_ParentPage;
        public event EventHandler<T_Datum> OnSelDate;
        CWheelPicker m_MonthPicker, m_YearPicker;
        int ErstesJahrInListe;

        public CDialogMonthYearPicker(PageBaseWithProgress _ParentPage, T_Datum Datum, string _Title = "Datum wählen") : base( _Title, false)
        {
            m_ParentPage = _ParentPage;
            m_MonthPicker = CreateWheelPicker(Datum.Monat - 1, new CWheelPickerData_Month());
            // ErstesJahrInListe is passed by ref into the year data before it is used to compute
            // the year wheel's start index.
            CWheelPickerData_Year YearData = new CWheelPickerData_Year(ref ErstesJahrInListe);
            m_YearPicker = CreateWheelPicker(Datum.Jahr - ErstesJahrInListe, YearData);
            m_ContentStackLayout.Orientation = StackOrientation.Horizontal;
            m_ContentStackLayout.Spacing = 0;
            Add(m_MonthPicker);
            Add(m_YearPicker);
        }
        public override Task<CSuccessResult> CanCloseDialogWithOK()
        {
            // Reverses the offsets, e.g. month index 2 and year index 24 with a first year of 2000
            // give day 1, month 3, year 2024.
            T_Datum NewDatum = new T_Datum(1, m_MonthPicker.m_nCurIndex + 1, ErstesJahrInListe + m_YearPicker.m_nCurIndex);
            OnSelDate?.Invoke(this, NewDatum);
            return Task.FromResult(CSuccessResult.OK());
        }
    }

}
