/*
 * Holds a double value shown through the decimal base frame, with a configurable number of decimal
 * places. Writing m_Value refreshes the displayed text. A tap opens a double input dialog seeded
 * with that text, and the dialog's result comes back through m_Value. DDX then validates and
 * range-checks what is shown and stores the result.
 */
using System;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen Double-Eingabe-Entry anzeigt
	/// </summary>
	public class CDialogFrame_EingabeDouble : CDialogFrame_EingabeDecimalBase
	{
		private double		_Value;
		private double      m_ValueLeereEingabe;
		public int          m_AnzahlNachkommastellen;

		public double m_Value
        {
            get
            {
				return _Value;
            }
            set
            {
				_Value = value;
				UpdateEntryText();
			}
        }

		private bool      m_HabeLeereEingabe = true;

		/**
		*	CDialogFrame_EingabeDouble
		*/
		public CDialogFrame_EingabeDouble (Pages.PageBaseWithProgress _MainParent, string Label, string _Einheit, string _FrameTitle="", int _AnzahlNachkommastellen = 2) : base(_MainParent, true, Label, _Einheit, _FrameTitle)
		{
			// At this point _Value and m_ValueLeereEingabe are both 0 and m_HabeLeereEingabe is
			// true, so the text is "". That is why the decimal count can still be unset here.
			UpdateEntryText();

			m_AnzahlNachkommastellen = _AnzahlNachkommastellen;
		}


		/**
		*	GetCurrentValueAsString
		*/
		protected override string GetCurrentValueAsString()
        {
			// While empty input is allowed, a value within 0.0001 of the empty-input value is
			// shown blank. For example, 0.00005 against 0 gives "", while 0.5 is formatted with
			// m_AnzahlNachkommastellen places.
			if( !m_HabeLeereEingabe || (Math.Abs(m_Value - m_ValueLeereEingabe) > 0.0001))
			{
				return CCommon.GetDoubleValue(m_Value, m_AnzahlNachkommastellen);
			}

			return "";
		}

		/**
		*	DDX
		*/
		public CSuccessResult DDX(double MinVal, double MaxVal)
		{
			// Blank text counts as "not entered": the empty-input value is range-checked in its
			// place. Otherwise the shown text is parsed into _Value. Both paths write the field
			// directly, so the display is not refreshed.
			if( m_HabeLeereEingabe == true && string.IsNullOrEmpty(PlainText) )
			{
				_Value = m_ValueLeereEingabe;

				// Wert nicht eingegeben
				return CCommon.DDX_Double(_Value, MinVal, MaxVal, GetTitle());
			}

			// Wert eingegeben
			return CCommon.GetMinMaxValue_Double(PlainText, MinVal, MaxVal, out _Value, GetTitle());
		}

		/**
		*	CreateDialogDecimalInputDirect
		*/
		protected override CDialogDecimalInputDirect CreateDialogDecimalInputDirect()
		{
			CDialogDoubleInputDirect Dlg = new CDialogDoubleInputDirect(m_strLabel, GetCurrentValueAsString(), m_strEinheit, "Wert eingeben", false);

			Dlg.m_AnzahlNachkommastellen = m_AnzahlNachkommastellen;

			Dlg.OnNewValue += (object o, double e) =>
			{
				// This goes through the property setter, so the value label shows the newly
				// entered number at once.
				m_Value = e;
			};

			return Dlg;
		}
	}
}
