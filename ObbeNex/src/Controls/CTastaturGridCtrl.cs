/*
 * Builds an on-screen numeric keypad and edits a number held as text. The data base class lazily
 * creates a 3×4 button grid and a label, and routes every button press to OnKeyDown. The derived
 * class applies each key to m_ValueText: sign toggle, backspace, or digits and comma checked
 * against the allowed decimals. After each press it refreshes the label and greys out keys that
 * could not be pressed now. Subclasses supply the decimal count, label texts and whether the
 * keypad is enabled at all.
 */
using Xamarin.Forms;
using System;
using ObbeNex.Base;

namespace ObbeNex.Controls
{
	public abstract class CTastaturGridCtrlBaseData
	{
		protected const string KeyKomma = ",";
		protected const string KeyDelete = "C";
		protected const string KeyToggleVorzeichen = "+/-";

		protected abstract int AnzahlNachkommastellen();

		protected Label m_InputLabelCtrl;
		protected Grid m_Grid;

		protected abstract void OnKeyDown(String taste);
		protected abstract void EnableDisableTastatur();

		protected virtual void CreateControls()
		{
			m_InputLabelCtrl = CCommon.CreateLabel("");

			m_Grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(3),
				RowSpacing = 3,
				ColumnSpacing = 3
			};

			string[] Keys = new string[]
			{
				"1","2","3",
				"4","5","6",
				"7","8","9",
				KeyKomma,"0",KeyDelete
			};
			
			for (int iColumnNumber = 0; iColumnNumber < 3; ++iColumnNumber)
			{
				m_Grid.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = new GridLength(1, GridUnitType.Star)
				});
			}

			for (int iRowNumber = 0; iRowNumber < 4; ++iRowNumber)
			{
				m_Grid.RowDefinitions.Add(new RowDefinition
				{
					Height = new GridLength(1, GridUnitType.Star)
				});
			}
			
			for (int iRowNumber = 0; iRowNumber < 4; ++iRowNumber)
			{
				for (int iColumnNumber = 0; iColumnNumber < 3; ++iColumnNumber)
				{
					// Keys are laid out row by row. Row 3, column 0 gives index 9, the comma, and
					// row 3, column 2 gives the delete key.
					String Taste = Keys[iRowNumber * 3 + iColumnNumber];
					Button m_Taste = CCommon.CreateButton(Taste);
					m_Taste.Clicked += (sender, e) =>
					{
						OnKeyDown(m_Taste.Text);
					};
					m_Grid.Children.Add(m_Taste, iColumnNumber, iRowNumber);
				}
			}

			// By this point m_Grid is set, so the GetMainView call inside does not create the
			// controls a second time.
			EnableDisableTastatur();
        }
		
		/// <summary>
		/// Extra buttons go through the same OnKeyDown path as the grid, keyed by their text. They
		/// are not in the grid, so the enable/disable colouring does not reach them.
		/// </summary>
		public Button CreateZusatzButton(String Text)
		{
			Button m_Taste = CCommon.CreateButton(Text);
			m_Taste.Clicked += (sender, e) =>
			{
				OnKeyDown(m_Taste.Text);
			};
			return m_Taste;
		}
		public Button CreateButtonToggleVorzeichen()
		{
			return CreateZusatzButton(KeyToggleVorzeichen);
		}

		public virtual Grid GetMainView()
		{
			if (m_Grid == null)
			{
				CreateControls();
			}
			return m_Grid;
		}

		public virtual Label GetCurrentInputLabelCtrl()
		{
			if (m_InputLabelCtrl == null)
			{
				CreateControls();
			}
			return m_InputLabelCtrl;
		}
	}

    public abstract class CTastaturGridCtrlBase : CTastaturGridCtrlBaseData
    {
		public String m_ValueText;

		protected abstract String GetValueText();
		protected abstract String GetLabelValueText();
		protected abstract String GetLabelText();
        public virtual String UpdateLabelText_GetText()
        {
            return $"{GetLabelText()}={GetLabelValueText()}";
        }
        public virtual void UpdateLabelText()
        {
            GetCurrentInputLabelCtrl().Text = UpdateLabelText_GetText();
            EnableDisableTastatur();
        }

		/// <summary>
		/// PosKomma is used as the comma's index, with a negative value meaning none. Example with
		/// 2 decimals: for "12,5" the index is 2 and 4−2−1=1 decimal, so another digit is allowed;
		/// "12,50" already has 2, so it is refused.
		/// </summary>
		protected virtual bool CanPressKey(String OldText, String Key, int AnzahlNK)
        {
			if (Key.Equals(KeyDelete))
			{
                return OldText.Length > 0;
			}
			int PosKomma = CCommon.stristr(OldText, KeyKomma);
			if (Key.Equals(KeyKomma))
			{
				// With zero allowed decimals the comma is never accepted.
				if (AnzahlNK == 0)
				{
					return false;
				}
                return PosKomma < 0;
			}

			// No comma puts no limit on further digits.
			if (PosKomma < 0)
			{
				return true;
			}

			int AktAnzahlNK = OldText.Length - PosKomma - 1;
			return AktAnzahlNK < AnzahlNK;
        }

		public event EventHandler<string> OnNotifyKeyDown;

		protected override void OnKeyDown(String taste)
        {
			if (!ButtonsEnabled())
			{
				return;
			}
			
			// Sign toggle and delete bypass CanPressKey; the toggle adds or removes a leading
			// minus, even on an empty value.
			if (taste.Equals(KeyToggleVorzeichen))
			{
				if (m_ValueText.Length == 0)
				{
					m_ValueText = "-";
				}
				else if (m_ValueText[0] == '-')
				{
					m_ValueText = m_ValueText.Remove(0, 1);
				}
				else
				{
					m_ValueText = '-' + m_ValueText;
				}
			}
			else if (taste.Equals(KeyDelete))
			{
				if (m_ValueText.Length > 0)
				{
					m_ValueText = m_ValueText.Remove(m_ValueText.Length - 1);
				}
            }
            else if (CanPressKey(m_ValueText, taste, AnzahlNachkommastellen()))
            {
                m_ValueText += taste;
			}
			// Listeners are notified and the label is refreshed even when the key was refused.
			OnNotifyKeyDown?.Invoke(this, taste);
			UpdateLabelText();
		}
		protected override void EnableDisableTastatur()
		{
			foreach (View v in GetMainView().Children)
			{
				if (v is Button Taste)
				{
					// A key is shown as enabled only if the keypad is enabled and the key would be
					// accepted for the current text.
					bool bEnable = ButtonsEnabled() && CanPressKey(m_ValueText, Taste.Text, AnzahlNachkommastellen());
					Taste.BackgroundColor = bEnable ? MFColors.m_MFBlau : Xamarin.Forms.Color.Gray;
				}
			}
		}
		protected virtual bool ButtonsEnabled()
		{
			return true;
		}
	}
}
