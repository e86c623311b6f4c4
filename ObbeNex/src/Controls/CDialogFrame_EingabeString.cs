/*
 * Adds a string value to the label-and-entry frame. m_Value reads straight through to the entry,
 * and DDX validates the entry text before storing it. Subclasses can add checks by overriding
 * IsValid, which accepts everything here.
 */
using System;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen String-Eingabe-Entry anzeigt
	/// </summary>
	public class CDialogFrame_EingabeString : CDialogFrame_EingabeBase
	{
		private string		_Value = "";
		protected bool      m_bHabeLeereEingabe;

		public string m_Value
        {
            get
            {
				// Each read copies the entry's current text into _Value, so the getter reflects
				// typing even before DDX runs.
				if (m_Entry != null)
				{
					_Value = m_Entry.Text;
				}
				return _Value;
            }
            set
            {
				_Value = value;

				if (m_Entry != null)
				{
					m_Entry.Text = _Value;
				}
            }
        }


		/**
		*	CDialogFrame_EingabeString
		*/
		public CDialogFrame_EingabeString(string Label, string _FrameTitle="", bool _bHabeLeereEingabe = true) : base(Label, _FrameTitle)
		{
			m_bHabeLeereEingabe = _bHabeLeereEingabe;
		}

		/**
		*	SetPasswordMode
		*/
		public void SetPasswordMode(bool bPwdMode)
        {
			m_Entry.IsPassword = bPwdMode;
		}

		/**
		*	IsValid
		*/
		public virtual CSuccessResult IsValid(string Val)
		{
			return CSuccessResult.OK(null);
		}

		/**
		*	DDX
		*/
		public virtual CSuccessResult DDX()
		{
			// An empty entry is rejected only when empty input is disallowed. Otherwise empty text
			// still goes through IsValid.
			if( m_bHabeLeereEingabe == false && string.IsNullOrEmpty(m_Entry.Text) )
			{
				return CCommon.GetFehler_WertEingabeFehlt(GetTitle());
			}

			CSuccessResult Check = IsValid(m_Entry.Text);

			if( CSuccessResult.Success(Check) == false )
			{
				return Check;
			}

			// The value is stored only after both checks pass, so a failed DDX leaves the earlier
			// value in place.
			m_Value = m_Entry.Text;

			return CSuccessResult.OK(null);
		}
	}
}
