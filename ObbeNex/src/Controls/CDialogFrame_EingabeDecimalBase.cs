/*
 * Base for numeric frames: it shows a caption next to a read-only value label with a thin blue
 * underline, not an editable entry. Tapping anywhere on the row asks the parent page to show a
 * fresh input dialog, which the subclass builds in CreateDialogDecimalInputDirect. The subclass
 * also decides how its value is displayed through GetCurrentValueAsString, and UpdateEntryText
 * copies that text into the value label. The caption and unit are kept separately so the subclass
 * can pass them on to the dialog.
 */
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls
{
	/// <summary>
	/// CDialogFrame, das einen Float-Eingabe-Entry anzeigt
	/// </summary>
	public abstract class CDialogFrame_EingabeDecimalBase : CDialogFrame
	{
		private StackLayout					Main;	
		protected Label						m_Lbl;
		protected Label						m_LblEntry;
		private Pages.PageBaseWithProgress	m_MainParent;
		protected bool						m_bHasDecimalpoint = true;
		protected string					m_strLabel = "";
		protected string					m_strEinheit = "";

		/// <summary>
		/// Gives subclasses the displayed text as if it were an entry's text: it reads as "" while
		/// the label does not exist, and writes are dropped in that case.
		/// </summary>
		protected string PlainText
        {
            get
            {
				if (m_LblEntry == null) return "";
				return m_LblEntry.Text;
			}
            set
            {
				if (m_LblEntry != null)
				{
					m_LblEntry.Text = value;
				}
            }
        }

		protected abstract CDialogDecimalInputDirect CreateDialogDecimalInputDirect();
		protected abstract string GetCurrentValueAsString();

		/**
		*	CDialogFrame_EingabeDecimalBase
		*/
		public CDialogFrame_EingabeDecimalBase (Pages.PageBaseWithProgress _MainParent, bool _bHasDecimalpoint, string Label, string Einheit, string _FrameTitle = "") : base(_FrameTitle)
		{
			m_MainParent = _MainParent;
			m_strLabel = Label;
			m_strEinheit = Einheit;
			string CtrlLabel = m_strLabel;

			if (!string.IsNullOrEmpty(Einheit))
			{
				// The unit is shown in brackets after the caption, so label "Width" with unit "mm"
				// gives "Width [mm]". With an empty or null unit, the caption stays as it is.
				CtrlLabel = CtrlLabel + " [" + Einheit + "]";
			}

			m_bHasDecimalpoint = _bHasDecimalpoint;
			m_Lbl = CCommon.CreateTextLabel(CtrlLabel);
			m_LblEntry = CCommon.CreateTextLabel("");

			StackLayout	FloatStack = new StackLayout()
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = { m_LblEntry,
					new BoxView()
                    {
						Color = MFColors.m_MFBlau,
						HeightRequest = 2,
					}
				},
			};

			Main = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = { m_Lbl, FloatStack },
			};

			// A new dialog is built on every tap, so it always starts from the value as it stands
			// at tap time.
			CCommon.AddTapGesture(Main, 
				() =>
				{
					m_MainParent.ShowDialog(CreateDialogDecimalInputDirect());
				}
				);
		}


		/**
		*	CreateContent
		*/
		protected override View CreateContent()
		{
			return Main;
		}

		/**
		*	UpdateEntryText
		*/
		public void UpdateEntryText()
		{
			// Subclasses call this from their own constructors, which run after this constructor
			// has created m_LblEntry, and again from their value setters.
			PlainText = GetCurrentValueAsString();
		}
	}
}
