/*
 * Describes one region of a roof surface: its clipped polygon, loads and coefficients, fastener
 * counts, colouring and dimensions. SetNEck builds the polygon from a vertex sequence, intersects
 * it with the surface outline and then subtracts each deduction area in turn. The area helpers
 * return 0 while no polygon is set. GetBereichFlaeche scales the area by the owning surface's
 * AnzahlDachflaechen. The two static comparers order regions by load with a 0.001 tolerance, for
 * use with List.Sort.
 */
using System;
using System.Collections.Generic;

using FenbeVan.BasePolygon;
using ObbeNex;
using ObbeNex.Base;

namespace DalbeBex.Berechnung
{
	public class CBerechnungsObjectBereich
	{
		public CKantenBerechnung pKantenBerechnung;

		public string Name="";

		/// <summary>
		/// Stays null until SetStreifenInfo is called.
		/// </summary>
		public CBerechnungsObjectBereich_StreifenInfo pStreifenInfo = null;

		public CLastUndBeiwerte LastUndBeiwerte=new CLastUndBeiwerte();
		public CClipperPolygon GPCPolygon;
		public double Flaeche = 0;

		public CBereichfaerbung Bereichfaerbung = new CBereichfaerbung();

		public double BefestigerJeQM_Soll;
		public int BefestigerAnzahl_Soll;
		public double BefestigerJeQM_Optimierung;
		public int BefestigerAnzahl_Optimierung;
		public double SF=1.5;
		public double ceq=1;

		public double WirksameHoehe=0;
		public double Staudruck=0;

		/// <summary>
		/// Used for area scaling; merging in CBereicheZusammenfassen reads its DachNeigung without
		/// a null check, so it must be set before regions are merged.
		/// </summary>
		public CBerechnungsObject pBerechnungsObjectZugehoerig = null;

		public CWindsogSteildachBemassungArray BemassungArray=new CWindsogSteildachBemassungArray();

		// Dies wird im optimiertes Bereich gesetzt und dann im BereichDruck und
		// im nichtoptimierten Bereich zur Anzeige verwendet. In jedem Berechnungsbereich ist aber nur ein
		// Name vorhanden.
		// Ein bisschen Unschön, aber geht.
		public List<string> OriginalNamenBereiche = new List<string>();

		public CBerechnungsObjectBereich(string _Name, CKantenBerechnung _pKantenBerechnung)
		{
			Name = _Name;
			pKantenBerechnung = _pKantenBerechnung;
		}
		public void SetNEck(CClipperPolygon UmrissPolygon, List<CClipperPolygon> Abzugsflaechen, IEnumerable<CVertex> Vectoren)
		{
			CClipperPolygon Polygon = new CClipperPolygon(Vectoren, T_Create_HoleOption.NoHoles);
			// Keeps only the part of the vertex polygon that lies inside the surface outline.
			GPCPolygon = CClipperPolygon.Clip_Int(Polygon, UmrissPolygon);
			for (Int32 i = 0; i < Abzugsflaechen.Count; i++)
			{
				CClipperPolygon Temp = GPCPolygon;
				// Deductions are subtracted one after another, each from the result of the
				// previous step.
				GPCPolygon = CClipperPolygon.Clip_Diff(Temp, Abzugsflaechen[i]);
			}
		}
		public void SetStreifenInfo(double StartBreite, double EndeBreite)
		{
			pStreifenInfo = new CBerechnungsObjectBereich_StreifenInfo(StartBreite, EndeBreite);
		}
		public double GetFlaeche_GPCPolygon()
		{
			if (GPCPolygon == null)
			{
				return 0;
			}
			// Abs removes any sign that GetFlaeche returns, so the area is never negative.
			return System.Math.Abs(GPCPolygon.GetFlaeche());
		}
		public double GetBereichFlaeche()
		{
			if (GPCPolygon == null)
			{
				return 0;
			}
			double Area = GetFlaeche_GPCPolygon();
			if (pBerechnungsObjectZugehoerig != null)
			{
				// Example: a polygon area of 12.5 on a surface with AnzahlDachflaechen 2 gives 25.
				Area = Area * pBerechnungsObjectZugehoerig.AnzahlDachflaechen;
			}

			return Area;
		}

		public static int CompareFct_Bereiche_Last(CBerechnungsObjectBereich pBereich1, CBerechnungsObjectBereich pBereich2)
		{
			return CCompare.Compare(pBereich1.LastUndBeiwerte.Last, pBereich2.LastUndBeiwerte.Last, 0.001);
		}
		public static int CompareFct_Bereiche_LastWindsog(CBerechnungsObjectBereich pBereich1, CBerechnungsObjectBereich pBereich2)
		{
			return CCompare.Compare(pBereich1.LastUndBeiwerte.LastWindsog, pBereich2.LastUndBeiwerte.LastWindsog, 0.001);
		}
	}
}
