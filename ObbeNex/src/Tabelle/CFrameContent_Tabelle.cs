/*
 * Shows a table of text columns as a drawn canvas inside a horizontal scroll view, and holds the
 * column and cell data that the canvas draws. Callers fill a CTabelle column by column, either
 * with the Add methods of each CTabellenSpalte or by row and column through the table's Set
 * methods. They may pad short columns with Normalisiere and mark faulty rows red with
 * UdateLineColor. CreateContent then asks every column for its widest text and sizes the canvas
 * from the row count and the summed character widths. Cell positions and measured sizes on each
 * CTabelleItem are filled in by outside measuring code, not here.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Xamarin.Forms;

using ObbeNex.Pages;
using ObbeNex.DocView;

using SkiaSharp;
using SkiaSharp.Views;
using SkiaSharp.Views.Forms;
using ObbeNex.Base;

namespace ObbeNex.Tabelle
{
	/// <summary>
	/// Frame content whose body is the table canvas; the table is kept by reference, so changes
	/// made to it before CreateContent runs still show.
	/// </summary>
	public class CFrameContent_Tabelle : CFrameContent
	{
		private CTabelle m_Tabelle;

		public CFrameContent_Tabelle(PageBaseWithProgress _Parent, string _FrameTitle, CTabelle _Tabelle) : base(_Parent, _FrameTitle)
		{
			m_Tabelle = _Tabelle;
		}

		protected override View CreateContent()
		{
			CTableCanvas TheCanvas = new CTableCanvas(m_Tabelle, m_TitleCtrl);
			// Column widths must be recomputed here because GetCountRowCharacters only sums the
			// stored values; without this call the width would come from stale or zero counts.
			m_Tabelle.InitMaxAnzahlZeichenSpalte();
			// The title control's font size drives the whole size estimate below.
			double FontSize = m_TitleCtrl.FontSize;
			// Size is estimated from character counts, not measured: with font size 10 and 12 rows
			// the height is 1.7*10*12 = 204, and 40 characters across all columns give a width of
			// 0.7*10*40 = 280.
			TheCanvas.HeightRequest = 1.7 * FontSize * m_Tabelle.GetCountLines();
			TheCanvas.WidthRequest = 0.7 * FontSize * m_Tabelle.GetCountRowCharacters();
			// Only horizontal scrolling is offered here; the canvas requests its whole estimated
			// height.
			ScrollView ScrollViewForCanvas = new ScrollView() { Content = TheCanvas, HorizontalOptions = LayoutOptions.StartAndExpand, Orientation = ScrollOrientation.Horizontal };
			return ScrollViewForCanvas;
		}
	}

	/// <summary>
	/// A table stored as a list of columns, each holding its own rows; row r of the table is item r
	/// of every column, and columns may differ in length until Normalisiere pads them.
	/// </summary>
	public class CTabelle : List<CTabellenSpalte>
	{
		/// <summary>
		/// Row count is the length of the longest column, so shorter columns have no item in the
		/// last rows; an empty table gives 0.
		/// </summary>
		public int GetCountLines()
		{
			int Max = 0;
			foreach (CTabellenSpalte Item in this)
			{
				Max = Math.Max(Max, Item.GetCountLines());
			}
			return Max;
		}

		/// <summary>
		/// Sums the widest text per column as stored by InitMaxAnzahlZeichenSpalte, for example
		/// columns of 4, 10 and 6 characters give 20; ColSpan is not taken into account.
		/// </summary>
		public int GetCountRowCharacters()
		{
			int Max = 0;
			foreach (CTabellenSpalte Item in this)
			{
				Max += Item.m_MaxAnzahlZeichenSpalte;
			}
			return Max;
		}

		/// <summary>
		/// A row counts as faulty if any column's item in it has m_bFehler set; a row past a
		/// column's end counts as clean for that column.
		/// </summary>
		public bool HabeFehler(int Zeile)
		{
			for (int Spaltennummer = 0; Spaltennummer < Count; ++Spaltennummer)
			{
				if (this[Spaltennummer].GetFehler(Zeile))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks every row up to the longest column and stops at the first faulty one.
		/// </summary>
		public bool HabeFehler()
		{
			int Zeilenanzahl = GetCountLines();
			for (int Zeilennummer = 0; Zeilennummer < Zeilenanzahl; ++Zeilennummer)
			{
				if (HabeFehler(Zeilennummer))
				{
					return true;
				}
			}
			return false;
		}

		public void InitMaxAnzahlZeichenSpalte()
		{
			foreach (CTabellenSpalte Spalte in this)
			{
				Spalte.InitMaxAnzahlZeichenSpalte();
			}
		}

		/// <summary>
		/// Colors every existing cell of a faulty row red, including cells whose own m_bFehler is
		/// false; other rows keep their colors, so red set earlier stays.
		/// </summary>
		public void UdateLineColor()
		{
			int Zeilenanzahl = GetCountLines();
			for (int Zeilennummer = 0; Zeilennummer < Zeilenanzahl; ++Zeilennummer)
			{
				if (HabeFehler(Zeilennummer))
				{
					foreach (CTabellenSpalte Spalte in this)
					{
						CTabelleItem Item = Spalte.GetItem(Zeilennummer);
						// Shorter columns have no item in late rows, so those missing cells are
						// skipped.
						if (Item != null)
						{
							Item.m_FGColor = MFColors.m_GetRedColor;
						}
					}
				}
			}
		}

		// Mit diesen 4 Methoden können übergeordnete Programme die Tabelle befüllen. Sie dürfen aber nur bis zum Aufruf von "Create..." verwendet werden

		public void SetText(int Row, int Col, string Text, int ColSpan = 1)
		{
			// Out-of-range columns are ignored silently, as are out-of-range rows inside the
			// column, so these setters never create a cell.
			if (Col < 0 || Col >= this.Count)
			{
				return;
			}
			this[Col].SetText(Row, Text, ColSpan);
		}

		public void SetBold(int Row, int Col, bool bBold)
		{
			if (Col < 0 || Col >= this.Count)
			{
				return;
			}
			this[Col].SetBold(Row, bBold);
		}

		public void SetColor(int Row, int Col, Color FGColor, Color BGColor, T_HatchStyle BGHatch)
		{
			if (Col < 0 || Col >= this.Count)
			{
				return;
			}
			this[Col].SetColor(Row, FGColor, BGColor, BGHatch);
		}

		/// <summary>
		/// Returns null for a missing column or row, so callers must check the result.
		/// </summary>
		public CTabelleItem GetItem(int Row, int Col)
		{
			if (Col < 0 || Col >= this.Count)
			{
				return null;
			}
			return this[Col].GetItem(Row);
		}

		/// <summary>
		/// Pads every column with empty items up to the longest column's length, so afterwards all
		/// columns have the same row count and the padded items take their column's alignment.
		/// </summary>
		public void Normalisiere()
		{
			int Rows = GetCountLines();
			foreach (CTabellenSpalte Spalte in this)
			{
				while (Spalte.GetCountLines() < Rows)
				{
					Spalte.AddColText("");
				}
			}
		}
	}

	/// <summary>
	/// One cell: text with alignment, bold and error flags and colors, plus layout values written
	/// by the measuring and drawing code.
	/// </summary>
	public class CTabelleItem
	{
		public T_TableTextAusrichtung m_Ausrichtung;
		public string m_Text;
		public bool m_bFehler;
		public bool m_bBold;
		public Color m_FGColor;
		public Color m_BGColor;
		public T_HatchStyle m_BGHatchStyle;

		public float m_TextWidth; // muss von extern via MeasureText ermittelt werden
		public float m_TextHeight; // muss von extern via MeasureText ermittelt werden
		public float m_XCellPos; // muss von extern via MeasureText ermittelt werden
		public float m_YCellPos; // muss von extern via MeasureText ermittelt werden
		public float m_CellWidth; // muss von extern via MeasureText ermittelt werden
		public float m_CellHeight; // muss von extern via MeasureText ermittelt werden
		public string m_TempTextFuerBreite = ""; // Text, welcher zur Breitenermittlung verwendet wird.
		public int m_ColSpan = 1; // Anzahl Spalten, die dieses CTabelleItem einnehmen.

		/// <summary>
		/// New cells start with the standard foreground color and a transparent background;
		/// alignment is set by the owning column.
		/// </summary>
		public CTabelleItem(string _Text)
		{
			m_FGColor = MFColors.m_ColorForeground;
			m_BGColor = Color.Transparent;
			m_Text = _Text;
		}

		/// <summary>
		/// Links adds spaces after the text and Rechts adds them before, as CTableCanvas aligns the
		/// drawn text. Mitte gives the odd space to the end,
		/// for example width 7 with text 4 gives 1 space before and 2 after. Text longer than the
		/// width gives negative counts, and StringBuilder.Append then throws.
		/// </summary>
		public string MitLeerzeichenAusrichten(int MaxAnzahlZeichenSpalte)
		{
			int Vorher = 0;
			int Nachher = 0;
			switch (m_Ausrichtung)
			{
			case T_TableTextAusrichtung.Links:
				{
					Nachher = MaxAnzahlZeichenSpalte - m_Text.Length;
				}
				break;
			case T_TableTextAusrichtung.Mitte:
				{
					Vorher = (MaxAnzahlZeichenSpalte - m_Text.Length) / 2;
					Nachher = MaxAnzahlZeichenSpalte - m_Text.Length - Vorher;
				}
				break;
			case T_TableTextAusrichtung.Rechts:
				{
					Vorher = MaxAnzahlZeichenSpalte - m_Text.Length;
				}
				break;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append(' ', Vorher);
			sb.Append(m_Text);
			sb.Append(' ', Nachher);
			return sb.ToString();
		}

		/// <summary>
		/// Width is measured on m_TempTextFuerBreite when it is set, so a cell can reserve room for
		/// a longer text than it shows; null or empty falls back to m_Text.
		/// </summary>
		public string GetTextFuerBreitenErmittlung()
		{
			if (string.IsNullOrEmpty(m_TempTextFuerBreite))
			{
				return m_Text;
			}
			return m_TempTextFuerBreite;
		}

		/// <summary>
		/// Builds the rectangle as left, top, right, bottom from the stored position and size.
		/// </summary>
		public SKRect GetCellRect()
		{
			return new SKRect(m_XCellPos, m_YCellPos, m_XCellPos + m_CellWidth, m_YCellPos + m_CellHeight);
		}
	}

	/// <summary>
	/// One column; its first rows are the bold header texts given to the constructor, and every
	/// item added later gets the column's alignment at the moment it is added.
	/// </summary>
	public class CTabellenSpalte
	{
		private T_TableTextAusrichtung m_Ausrichtung;
		/// <summary>
		/// Widest text length in characters, valid only after InitMaxAnzahlZeichenSpalte has run.
		/// </summary>
		public int m_MaxAnzahlZeichenSpalte;
		public float m_MaxTextWidth;
		public List<CTabelleItem> m_Zeilen = new List<CTabelleItem>();

		/// <summary>
		/// The two header lines occupy rows 0 and 1, so data starts at row 2.
		/// </summary>
		public CTabellenSpalte(string _Header1, string _Header2, T_TableTextAusrichtung _Ausrichtung)
		{
			m_Ausrichtung = _Ausrichtung;
			AddBoldColText(_Header1);
			AddBoldColText(_Header2);
		}

		/// <summary>
		/// The single header line occupies row 0, so data starts at row 1.
		/// </summary>
		public CTabellenSpalte(string _Header, T_TableTextAusrichtung _Ausrichtung)
		{
			m_Ausrichtung = _Ausrichtung;
			AddBoldColText(_Header);
		}

		public CTabelleItem AddColText(string Text)
		{
			CTabelleItem Item = new CTabelleItem(Text);
			Item.m_Ausrichtung = m_Ausrichtung;
			m_Zeilen.Add(Item);
			return Item;
		}

		public CTabelleItem AddBoldColText(string Text)
		{
			CTabelleItem Item = AddColText(Text);
			Item.m_bBold = true;
			return Item;
		}

		public CTabelleItem AddErrorColText(string Text, bool bFehler)
		{
			CTabelleItem Item = AddColText(Text);
			Item.m_bFehler = bFehler;
			return Item;
		}

		public CTabelleItem GetItem(int Index)
		{
			if (Index < 0)
			{
				return null;
			}
			if (Index >= m_Zeilen.Count)
			{
				return null;
			}
			return m_Zeilen[Index];
		}

		public string GetLine(int Index)
		{
			CTabelleItem Item = GetItem(Index);
			if (Item == null)
			{
				return "";
			}
			return Item.m_Text;
		}

		public bool GetFehler(int Index)
		{
			CTabelleItem Item = GetItem(Index);
			if (Item == null)
			{
				return false;
			}
			return Item.m_bFehler;
		}

		/// <summary>
		/// Takes the longest width text over all rows, headers included: header "Name" with items
		/// "Ab" and "Xyz12" gives 5.
		/// </summary>
		public void InitMaxAnzahlZeichenSpalte()
		{
			m_MaxAnzahlZeichenSpalte = 0;
			foreach (CTabelleItem Item in m_Zeilen)
			{
				m_MaxAnzahlZeichenSpalte = Math.Max(m_MaxAnzahlZeichenSpalte, Item.GetTextFuerBreitenErmittlung().Length);
			}
		}

		/// <summary>
		/// ColSpan is written on every call, so a call without it resets an earlier span to 1.
		/// </summary>
		public void SetText(int Row, string Text, int ColSpan=1)
		{
			if (Row < 0 || Row >= m_Zeilen.Count)
			{
				return;
			}
			m_Zeilen[Row].m_Text = Text;
			m_Zeilen[Row].m_ColSpan = ColSpan;
		}

		public void SetBold(int Row, bool bBold)
		{
			if (Row < 0 || Row >= m_Zeilen.Count)
			{
				return;
			}
			m_Zeilen[Row].m_bBold = bBold;
		}

		public void SetColor(int Row, Color FGColor, Color BGColor, T_HatchStyle BGHatch)
		{
			if (Row < 0 || Row >= m_Zeilen.Count)
			{
				return;
			}
			m_Zeilen[Row].m_FGColor = FGColor;
			m_Zeilen[Row].m_BGColor = BGColor;
			m_Zeilen[Row].m_BGHatchStyle = BGHatch;
		}

		public int GetCountLines()
		{
			return m_Zeilen.Count;
		}
	}
}
