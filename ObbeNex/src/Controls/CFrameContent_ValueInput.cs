/*
 * Builds forms as a two-column grid, with an auto-width title column and a star-width value
 * column. Each row pairs a title label with a CValueInputHelper button whose text comes from a
 * callback. AddInput creates a row and registers its helper. UpdateLabel on the grid then
 * refreshes every registered helper: it re-reads the text, substitutes the grid's placeholder when
 * the text is empty, and shows or hides the row through an optional callback. The grid also has
 * helpers that open a filtered string picker or a signed double input dialog and pass the chosen
 * value to a setter.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex.Base;
using ObbeNex.Pages;
using PlattformSpecific.NotificationImpl;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CValueInputHelper
	/// </summary>
	public class CValueInputHelper : CStartButton
	{
		protected T_GridValueInput_GetTextFct		m_GetTextFct;
		protected T_GridValueInput_ShowInputFct		m_ShowInputFct;
		public Label								m_TitleLabel;
		private CGridValueInput						m_Grid;
		private int									m_IndexLine;

		/**
		*	CValueInputHelper
		*/
		public CValueInputHelper(Label _TitleLabel, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct _ShowInputFct, CGridValueInput _Grid, int _IndexLine) : base(GetTextFct(), OnClickedFct)
		{
			// GetTextFct is already called in the base constructor call above, so it must work
			// before this helper exists.
			m_TitleLabel = _TitleLabel;
			m_GetTextFct = GetTextFct;
			m_ShowInputFct = _ShowInputFct;
			m_Grid = _Grid;
			m_IndexLine = _IndexLine;
		}

		/**
		*	UpdateLabel
		*/
		public void UpdateLabel()
		{
			string Aktueller = m_GetTextFct();

			if (string.IsNullOrEmpty(Aktueller))
			{
				Aktueller = m_Grid.m_EmptyTextPlatzhalter;
			}

			// The inherited text is reassigned only when the new text differs.
			if (!Aktueller.Equals(m_Bezeichnung) )
			{
				m_Bezeichnung = Aktueller;
			}

			if (m_ShowInputFct != null)
			{
				// The row's height doubles as its visibility state: an absolute height (0) means
				// hidden, and anything else means shown.
				bool bOldShowInput = !m_Grid.RowDefinitions[m_IndexLine].Height.IsAbsolute;
				bool bNewShowInput = m_ShowInputFct();
				if (bNewShowInput != bOldShowInput)
				{
					// For example, a row at Auto height whose callback now returns false gets
					// height 0, and both its button and its title are hidden.
					m_Grid.RowDefinitions[m_IndexLine].Height = bNewShowInput ? GridLength.Auto : 0;

					GetMainView().IsVisible = bNewShowInput;
					m_TitleLabel.IsVisible = bNewShowInput;
				}
			}
		}
	}

	/// <summary>
	/// CGridValueInput
	/// </summary>
	public class CGridValueInput : Grid
	{
		public delegate void T_SetValFct(double NewVal);

		/// <summary>
		/// Only helpers added through AddInput are listed here, so rows made with CreateInput alone
		/// are not refreshed by UpdateLabel.
		/// </summary>
		protected List<CValueInputHelper>	InputArray = new List<CValueInputHelper>();
		/// <summary>
		/// This height applies to input rows created after it is set. Rows that already exist keep
		/// their height.
		/// </summary>
		public GridLength					RowHeight = GridLength.Auto;
		public string						m_EmptyTextPlatzhalter = "";

		/**
		*	CGridValueInput
		*/
		public CGridValueInput() : base()
		{
			HorizontalOptions = LayoutOptions.FillAndExpand;
		}

		/**
		*	PrepareColumnDefinitions
		*/
		private void PrepareColumnDefinitions()
        {
			// The two columns are added only once, however many rows follow.
			if (ColumnDefinitions.Count == 0)
			{
				ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = GridLength.Auto
				});

				ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = GridLength.Star
				});
			}
		}

		/**
		*	CreateInput
		*/
		public CValueInputHelper CreateInput(string Title, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct ShowInputFct = null, View OtherMainContent = null)
		{
			PrepareColumnDefinitions();

			RowDefinitions.Add(new RowDefinition
			{
				Height = RowHeight
			});

			Label TitleLabel = CCommon.CreateTextLabel(Title);
			// RowDefinitions.Count - 1 is the row just added, so the title, the helper and its row
			// index all refer to it.
			base.Children.Add(TitleLabel, 0, RowDefinitions.Count - 1);

			CValueInputHelper InputHelper = new CValueInputHelper(TitleLabel, GetTextFct, OnClickedFct, ShowInputFct, this, RowDefinitions.Count - 1);
			base.Children.Add(InputHelper.GetMainView(OtherMainContent), 1, RowDefinitions.Count - 1);

			return InputHelper;
		}

		/**
		*	AddTrennungslinie
		*/
		public void AddTrennungslinie(bool bBeiNamen, bool bBeiEingabe)
		{
			PrepareColumnDefinitions();

			// Separator row of fixed height 2: each column shows a blue line or a transparent one,
			// depending on its flag.
			int HeightRequest = 2;
			Color ColLinie1 = bBeiNamen ? MFColors.m_MFBlau : Color.Transparent;
			Color ColLinie2 = bBeiEingabe ? MFColors.m_MFBlau : Color.Transparent;

			RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(HeightRequest)
			});

			Children.Add(new BoxView()
			{
				Color = ColLinie1,
				HeightRequest = HeightRequest,
			}, 0, RowDefinitions.Count - 1);

			Children.Add(new BoxView()
			{
				Color = ColLinie2,
				HeightRequest = HeightRequest,
			}, 1, RowDefinitions.Count - 1);
		}

		/**
		*	UpdateLabel
		*/
		public void UpdateLabel()
		{
			foreach (CValueInputHelper InputHelper in InputArray)
			{
				InputHelper.UpdateLabel();
			}
		}

		/**
		*	AddInput
		*/
		public CValueInputHelper AddInput(CValueInputHelper Input)
        {
			InputArray.Add(Input);
			
			return Input;
		}


		/**
		*	AddInput
		*/
		public CValueInputHelper AddInput(string _TitleLabel, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct _ShowInputFct = null, View OtherMainContent = null)
		{
			return AddInput(CreateInput(_TitleLabel, GetTextFct, OnClickedFct, _ShowInputFct, OtherMainContent));
        }


		/**
		*	OnClickedHelper_StringPicker
		*/
		public void OnClickedHelper_StringPicker(Pages.PageBaseWithProgress Parent, string Title, string[] _Texte, int[] _Values, int Value, T_SetPickerValue SetPickerValue, T_SetPickerValueFilter SetPickerValueFilter = null)
		{
			List<string> Texte = new List<string>();
			List<int> Values = new List<int>();
		
			int IndexValue = -1;
			
			// Only values that pass the filter are offered. IndexValue is the position within the
			// filtered list. For example, values {10,20,30} with 20 filtered out and Value 30 give
			// two texts and index 1. _Texte needs at least as many entries as _Values. If Value is
			// missing or filtered out, -1 is passed.
			for (int i = 0; i < _Values.Length; i++)
			{
				int CurrValue = _Values[i];

				if( SetPickerValueFilter == null || SetPickerValueFilter(CurrValue))
                {
					Texte.Add(_Texte[i]);

					Values.Add(CurrValue);
					if(CurrValue==Value)
                    {
						IndexValue = (Values.Count-1);
                    }
				}
			}

			CDialogStringPicker	SP = new CDialogStringPicker(Texte, Title, IndexValue);

            SP.OnSelItem += (object o, int e) =>
            {
				// The picked index maps back through the filtered Values list. After the setter
				// runs, the parent page redisplays its data.
				if (e >= 0 && e < Values.Count)
                {
					SetPickerValue(Values[e]);
					Parent.ShowData();
				}
				else
				{
					CNotificator.DoShowToast("Unbekannte Auswahl", PlattformSpecific.NotificationImpl.ToastNotificatorDuration.Short);
				}
			};

            Parent.ShowDialog(SP);
		}

		/**
		*	GetTextMoveVal
		*/
		public string GetTextMoveVal(double Val, string Einheit="", int AnzahlNK = 3)
		{
			string strValue = CCommon.FormatLocale_OhneNullenAmEnde(Val, AnzahlNK);

			if (!string.IsNullOrEmpty(Einheit))
			{
				strValue = strValue + " " + Einheit;
			}

			return strValue;
		}

		/**
		*	OnClickedMoveVal
		*/
		public void OnClickedMoveVal(Pages.PageBaseWithProgress Parent, string Title, double Val, T_SetValFct SetValFct, int AnzahlNK = 3)
		{
			string strVal = GetTextMoveVal(Val, "", AnzahlNK);
			// A formatted value of exactly "0" opens the dialog empty instead of prefilled.
			if (strVal == "0")
			{
				strVal = "";
			}


			CDialogDoubleInputDirect DlgDouble = new CDialogDoubleInputDirect(Title, strVal, "", "Wert eingeben", false);
			DlgDouble.m_AnzahlNachkommastellen = AnzahlNK;
			// Unlike the numeric frames' dialogs, this one also has DoSupportVorzeichen called on
			// it.
			DlgDouble.DoSupportVorzeichen();

			DlgDouble.OnNewValue += (object o, double e) =>
			{
				SetValFct(e);
			};

			Parent.ShowDialog(DlgDouble);
		}
	}
}
