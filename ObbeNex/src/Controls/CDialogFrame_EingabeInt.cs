/*
 * Integer version of the decimal base frame. m_Value refreshes the displayed text, a tap opens an
 * integer input dialog whose result writes back through m_Value, and DDX parses and range-checks
 * the shown text.
 */
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen Integer-Eingabe-Entry anzeigt
	/// </summary>
	public class CDialogFrame_EingabeInt : CDialogFrame_EingabeDecimalBase
	{
		private int         _Value;
		private int         m_ValueLeereEingabe;
		public int          m_Value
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
		*	CDialogFrame_EingabeInt
		*/
		public CDialogFrame_EingabeInt(Pages.PageBaseWithProgress _MainParent, string Label, string _Einheit, string _FrameTitle = "") : base(_MainParent, false, Label, _Einheit, _FrameTitle)
		{
			UpdateEntryText();
		}


		/**
		*	GetCurrentValueAsString
		*/
		protected override string GetCurrentValueAsString()
		{
			// The comparison is exact here: with the defaults (empty input allowed, empty-input
			// value 0), a value of 0 shows as blank and 7 shows as "7".
			if (!m_HabeLeereEingabe || (m_Value != m_ValueLeereEingabe))
			{
				return string.Format("{0}", m_Value);
			}

			return "";
		}

		/**
		*	DDX
		*/
		public CSuccessResult DDX(int MinVal, int MaxVal)
		{
			// Blank text means nothing was entered, so the empty-input value is range-checked
			// instead of parsing text. Both branches set _Value without refreshing the label.
			if (m_HabeLeereEingabe == true && string.IsNullOrEmpty(PlainText))
			{
				_Value = m_ValueLeereEingabe;

				// Wert nicht eingegeben
				return CCommon.DDX_Int(_Value, MinVal, MaxVal, GetTitle());
			}

			// Wert eingegeben
			return CCommon.GetMinMaxValue_Int(PlainText, MinVal, MaxVal, out _Value, GetTitle());
		}

		/**
		*	CreateDialogDecimalInputDirect
		*/
		protected override CDialogDecimalInputDirect CreateDialogDecimalInputDirect()
		{
			CDialogIntegerInputDirect	Dlg = new CDialogIntegerInputDirect(m_strLabel, GetCurrentValueAsString(), m_strEinheit, "Wert eingeben", false);

			Dlg.OnNewValue += (object o, int e) =>
			{
				// The setter refreshes the label, so the chosen integer appears as soon as the
				// dialog reports it.
				m_Value = e;
			};

			return Dlg;
		}
	}
}
