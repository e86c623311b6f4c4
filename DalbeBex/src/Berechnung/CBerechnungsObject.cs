/*
 * Holds the calculation data for one roof surface: a working polygon and its original counterpart,
 * deduction areas, per-edge calculation lists, regions and dimensions. Edge lookups find an edge's
 * position in the working polygon, or in the list of working edges followed by deduction-area
 * edges, and use that position to index the parallel lists. BaueBemassung keeps the dimensions its
 * regions need and adds one baseline dimension per PolygonSet edge. It then builds their drawing
 * into a new PolygonSetBemassung. During this, pPolygon's edges are temporarily reoriented so that
 * consecutive edges share endpoints, and they are restored afterwards. GetHoehe reports the
 * highest z of the original polygon.
 */
using System;
using System.Collections.Generic;
using DalbeBex.Types;
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
	public class CBerechnungsObject
	{
		public string Name="";
		public double DachNeigung;
        /// <summary>
        /// Only stored here; it is not used by any code in this class.
        /// </summary>
        public double DachneigungDerHauptdachflaecheFuerGauben;

		public CPolygonSet PolygonSet=new CPolygonSet();
		public CPolygonSet PolygonSetBemassung=new CPolygonSet();

		public CBerechnungsObjectBereichArray BereichArray = new CBerechnungsObjectBereichArray();

		/// <summary>
		/// Indexed by edge position in pPolygon.Edges, so its order and count must match that list
		/// for GetKantenBerechnungArray to resolve edges correctly.
		/// </summary>
		public List<CKantenBerechnungArray> EdgesKantenBerechnungArray = new List<CKantenBerechnungArray>();
		/// <summary>
		/// Holds lists for the deduction-area edges, indexed after the pPolygon entries in the
		/// combined edge order built by GetAllEdges_H.
		/// </summary>
		public List<CKantenBerechnungArray> TempKantenBerechnungArrayDurchdringungen = new List<CKantenBerechnungArray>();

		public CWindsogSteildachBemassungArray BemassungArray_NurNoetige = new CWindsogSteildachBemassungArray();

		/// <summary>
		/// Outline and deduction areas in the form that CBerechnungsObjectBereich.SetNEck clips
		/// against.
		/// </summary>
		public CClipperPolygon UmrissPolygon;
		public CPolygonSet Abzugsflaechen = new CPolygonSet();
		/// <summary>
		/// Deduction areas already in clipper form, kept apart from the Abzugsflaechen polygon set.
		/// </summary>
		public List<CClipperPolygon> GPCAbzugsflaechen = new List<CClipperPolygon>();
		// Die können vor der Berechnung der Anschlüsse angelegt werden
		public List<CClipperPolygon> ZusaetzlicheExterneGPCAbzugsflaechen = new List<CClipperPolygon>();

		/// <summary>
		/// Multiplies each region's area in CBerechnungsObjectBereich.GetBereichFlaeche; with 0,
		/// every region area becomes 0.
		/// </summary>
		public int AnzahlDachflaechen;
		public int RelIndexDachInReihe;
		public List<CVertex> BasisVerticesFuerBemassung = new List<CVertex>();
		public List<CEdge> BasisKantenFuerBemassung = new List<CEdge>();
		public List<int> RichtungBemassung = new List<int>();
		public List<CEdge> EdgesFuerBemassungen = new List<CEdge>();

		/// <summary>
		/// pOriginalPolygon and pPolygon are matched edge by edge through their shared positions in
		/// Edges, not by geometry.
		/// </summary>
		public CPolygon pOriginalPolygon;
		public CPolygon pPolygon;

		/// <summary>
		/// Fills the list with pPolygon's edges first and then the edges of each deduction area in
		/// order; this order defines the indexes used by GetKantenBerechnungArray.
		/// </summary>
		void GetAllEdges_H(List<CEdge> Edges)
		{
			Edges.Clear();
			Edges.AddRange(pPolygon.Edges);
			for (Int32 i = 0; i < Abzugsflaechen.Polygone.Count; i++)
			{
				CPolygon P = Abzugsflaechen.Polygone[i];
				Edges.AddRange(P.Edges);
			}
		}
		/// <summary>
		/// Example: pPolygon has 4 edges and EdgesKantenBerechnungArray 4 entries; an edge at
		/// combined index 5 gives 5 - 4 = 1 and returns
		/// TempKantenBerechnungArrayDurchdringungen[1]. An unknown edge or an index beyond either
		/// list yields a new empty list that is not stored anywhere.
		/// </summary>
		public CKantenBerechnungArray GetKantenBerechnungArray(CEdge pEdge)
		{
			List<CEdge> Edges = new List<CEdge>();
			GetAllEdges_H(Edges);
			Int32 Index = Edges.IndexOf(pEdge);
			if (Index < 0)
			{
				return new CKantenBerechnungArray();
			}
			if (Index < EdgesKantenBerechnungArray.Count)
			{
				return EdgesKantenBerechnungArray[Index];
			}
			Index -= EdgesKantenBerechnungArray.Count;

			if(Index >= TempKantenBerechnungArrayDurchdringungen.Count)
			{
				return new CKantenBerechnungArray();
			}
			return TempKantenBerechnungArrayDurchdringungen[Index];
		}

		/// <summary>
		/// Looks up the edge's position in the original polygon and returns the working edge at
		/// that position, or null when the edge is not found or the working polygon is shorter.
		/// </summary>
		public CEdge GetEdgeZuOriginalEdge(CEdge pEdge)
		{
			Int32 Index = pOriginalPolygon.Edges.IndexOf(pEdge);
			if (Index >= 0 && Index < pPolygon.Edges.Count)
			{
				return pPolygon.Edges[Index];
			}
			return null;
		}

		/// <summary>
		/// A null result from GetEdgeZuOriginalEdge is not found by IndexOf, so it ends as a new
		/// empty list.
		/// </summary>
		public CKantenBerechnungArray GetKantenBerechnungArrayOriginalEdge(CEdge pEdge)
		{
			CEdge pNewEdge = GetEdgeZuOriginalEdge(pEdge);
			return GetKantenBerechnungArray(pNewEdge);
		}
		public double GetHoehe()
		{
			// Starting at 0 means a surface whose vertices all lie below zero reports a height of
			// 0.
			double Max = 0;
			if (pOriginalPolygon == null)
			{
				return 0;
			}
			foreach(CEdge E in pOriginalPolygon.Edges)
			{
				foreach(CVertex V in E.Vertices)
				{
					Max = Math.Max(Max, V.z);
				}
			}
			// The maximum is passed by reference to SicherAufrunden with argument 2 before being
			// returned.
			ObbeNex.CRunden.SicherAufrunden(ref Max, 2);
			return Max;
		}

		static string GetZusatzTextBemassungFuerMarkierungUntenIn3D( CEdge pEdge)
		{
			if (pEdge == null)
			{
				return "";
			}
			// Traufe is tested first, so an edge carrying both properties is labelled as Traufe;
			// the trailing space separates the label from the text that follows.
			if (CEigenschaftenNamen.IstTraufe(pEdge))
			{
				return "Traufe ";
			}
			if (CEigenschaftenNamen.IstMansardknick(pEdge))
			{
				return "Mansardknick ";
			}
			return "";
		}
		/// <summary>
		/// Walks adjacent edge pairs and swaps the endpoints of the later edge when only its end
		/// meets the previous edge's end. It returns false at the first pair that shares no
		/// endpoint, and it does not check that the last edge meets the first.
		/// </summary>
		static bool MakePolygonEdgesZusammenhaengend_H( CPolygon pPolygon)
		{
			List<CEdge> alle = new List<CEdge>();
			alle.AddRange(pPolygon.Edges);
			for (int i = 1; i < alle.Count; i++)
			{
				CEdge V1 = alle[i - 1];
				CEdge V2 = alle[i];

				CVertex g1 = V1.Vertices[1];
				CVertex E2_1 = V2.Vertices[0];
				CVertex E2_2 = V2.Vertices[1];
				if (g1 != E2_1)
				{
					if (g1 == E2_2)
					{
						V2.p1 = E2_2;
						V2.p2 = E2_1;
					}
					else
					{
						return false;
					}
				}
			}
			pPolygon.Edges.Clear();
			pPolygon.Edges.AddRange(alle);
			return true;
		}
		/// <summary>
		/// If the chain fails with the first edge as given, the first edge is reversed and the
		/// chain is tried once more. If that also fails, an assertion is raised.
		/// </summary>
		static void MakePolygonEdgesZusammenhaengend( CPolygon pPolygon)
		{
			if (pPolygon.Edges.Count == 0)
			{
				return;
			}
			if (MakePolygonEdgesZusammenhaengend_H(pPolygon))
			{
				return;
			}
			CEdge Erste = pPolygon.Edges[0];
			CVertex V1 = Erste.p1;
			CVertex V2 = Erste.p2;
			Erste.p1 = V2;
			Erste.p2 = V1;
			if (MakePolygonEdgesZusammenhaengend_H(pPolygon))
			{
				return;
			}
			ObbeNex.CObject.ASSERT(false);
		}
		public void BaueBemassung()
		{
			// A new set is created on each call, so dimensions from an earlier call are not
			// carried over.
			PolygonSetBemassung = new CPolygonSet();
			BemassungArray_NurNoetige.Clear();
			// Die Originalvectoren sichern
			// Wird benötigt, wenn das Polygon nicht zusammenhängend ist.
			// Das kann in manchen Fällen bei Mansardknick/Traufe vorkommen.
			List<CEdge> OriginalVectoren = new List<CEdge>();
			// The endpoint copies are taken before reorienting, so the loop at the end can put
			// every edge back by position.
			foreach(CEdge E in pPolygon.Edges)
			{
				OriginalVectoren.Add(new CEdge(E.p1, E.p2));
			}
			MakePolygonEdgesZusammenhaengend(pPolygon);
			foreach (CBerechnungsObjectBereich pBereich in this.BereichArray)
			{
				// Each region polygon is simplified in place before the test, and the change stays
				// in the region.
				pBereich.GPCPolygon.VereinfacheGPCVertexStruktur();

				CPolygonSet BereichPolygonSet = new CPolygonSet();
				pBereich.GPCPolygon.AddTo(BereichPolygonSet);
				foreach(CWindsogSteildachBemassung pBemassung in pBereich.BemassungArray)
				{
					// Only dimensions that WirdBenoetigt accepts against their own region's
					// polygon are kept.
					if (pBemassung.WirdBenoetigt(BereichPolygonSet))
					{
						BemassungArray_NurNoetige.Add(pBemassung);
					}
				}
			}
			// Every PolygonSet edge gets a baseline dimension whose extra text is Traufe,
			// Mansardknick or empty.
			foreach(CEdge E in PolygonSet.Edges)
			{
				CVertex From = E.p1;
				CVertex To = E.p2;
				String ZusatzText = GetZusatzTextBemassungFuerMarkierungUntenIn3D(E);
				CWindsogSteildachBemassung pBemassung = new CWindsogSteildachBemassung(From, To, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie_GebaeudeKante, ZusatzText);
				BemassungArray_NurNoetige.Add(pBemassung);
			}
			BuildBemassung(BemassungArray_NurNoetige, PolygonSet, PolygonSetBemassung);

			// sicher stellen, dass das Polygon hinterher wieder im Originalzustand
			// ist.
			for (int i = 0; i < pPolygon.Edges.Count; i++)
			{
				// This restore relies on pPolygon.Edges having the same count and order as when
				// the copies were taken.
				CEdge E = pPolygon.Edges[i];
				CEdge O = OriginalVectoren[i];
				E.p1 = O.p1;
				E.p2 = O.p2;
			}
		}
		/// <summary>
		/// MassRandbreite dimensions go to the base array unless HabeBereitsMassAnGrundlinie
		/// reports a matching baseline dimension. Every other kind is attached to the edge that
		/// GetBasisEdge finds for its two points, and it is dropped when no edge is found. Edge
		/// dimensions are drawn before the base array.
		/// </summary>
		void BuildBemassung(CWindsogSteildachBemassungArray SrcArray, CPolygonSet ParentPolygonSet, CPolygonSet BemassungPolygonSet)
		{
			CWindsogSteildachBemassungBaseArray BaseArray = new CWindsogSteildachBemassungBaseArray();
			CWindsogSteildachKantenBemassungArray KantenArray = new CWindsogSteildachKantenBemassungArray();
			foreach (CWindsogSteildachBemassung pBemassung in SrcArray)
			{
				if (pBemassung.Art == T_WindsogSteildachBemassung_Art.MassRandbreite)
				{
					if (CWindsogSteildachBemassung.HabeBereitsMassAnGrundlinie(ParentPolygonSet, pBemassung, SrcArray))
					{
						// nur benötigte Bemassungen
					}
					else
					{
						BaseArray.AddItem(pBemassung);
					}
				}
				else
				{
					CEdge Edge = CWindsogSteildachBemassung.GetBasisEdge(ParentPolygonSet, pBemassung.v1, pBemassung.v2);
					if (Edge != null)
					{
						KantenArray.AddBemassung(pBemassung, Edge);
					}
				}
			}
			foreach (CWindsogSteildachKantenBemassung pKantenBemassung in KantenArray)
			{
				pKantenBemassung.BuildBemassung(BemassungPolygonSet);
			}
			BaseArray.BuildBemassung(BemassungPolygonSet);
		}
	}
}
