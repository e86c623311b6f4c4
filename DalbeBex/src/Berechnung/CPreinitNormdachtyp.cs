/*
 * Turns a calculation object's tagged polygon edges into standard roof type entries in the
 * document, and links each relevant edge to an edge of that roof type's template polygon. Each
 * PreinitNormdachtyp_ method first checks the slope against the active standard's flat-roof
 * threshold. It then collects edges by property name through GetKanten and measures the largest
 * enclosing rectangle over the given polygons. From that it builds a roof type with those
 * dimensions and slopes, registers it in _NormDachtypItemArray, and calls AddKantenBerechnung for
 * each edge with a face index and an edge index into the template. Edge i of pPolygon is always
 * paired with edge i of pOriginalPolygon, so both polygons need the same edge order and count.
 */
using System;
using System.Collections.Generic;

using ObbeNex;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;

namespace DalbeBex.Berechnung
{
	public class CPreinitNormdachtyp
	{
		/// <summary>
		/// Appends and never clears, so repeated calls with one list accumulate edges. The result
		/// is true whenever the list is non-empty afterwards, including edges it held before the
		/// call. The matching original edge goes into OriginalArray at the same position, which
		/// keeps the two lists index-aligned for the classify methods.
		/// </summary>
		private static bool GetKanten(string Name, List<CEdge> Array, List<CEdge> OriginalArray, CBerechnungsObject pBerechnungsObject)
		{
			for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
			{
				CEdge pEdge = pBerechnungsObject.pPolygon.Edges[i];
				CEdge pEdgeOriginal = pBerechnungsObject.pOriginalPolygon.Edges[i];

				if (CEigenschaftenNamen.IstEigenschaft(pEdge, Name))
				{
					Array.Add(pEdge);
					OriginalArray.Add(pEdgeOriginal);
				}
			}

			return Array.Count > 0;
		}
		/// <summary>
		/// Overload for callers that need only the working edges; the collected originals are
		/// discarded.
		/// </summary>
		public static bool GetKanten(string Name, List<CEdge> Array, CBerechnungsObject pBerechnungsObject)
		{
			List<CEdge> OriginalArray = new List<CEdge>();
			return GetKanten(Name, Array, OriginalArray, pBerechnungsObject);
		}


		/// <summary>
		/// Height of an edge is taken as the lower of its two endpoint z values.
		/// </summary>
		private static double GetMinZ(CEdge pEdge)
		{
			CVertex p1 = pEdge.p1;
			CVertex p2 = pEdge.p2;

			return Math.Min(p1.z, p2.z);
		}

		/// <summary>
		/// Returns null for an empty list. Only a comparison result below zero replaces the
		/// candidate, with a tolerance of 0.001, so among edges judged equal the earliest one
		/// stays.
		/// </summary>
		private static CEdge GetNiedrigsteEdge(List<CEdge> Array)
		{
			if (Array.Count == 0)
			{
				return null;
			}

			CEdge pNiedrigsteEdge = Array[0];

			for (int i = 1; i < Array.Count; i++)
			{
				CEdge pEdge = Array[i];

				if (CCompare.Compare(GetMinZ(pEdge), GetMinZ(pNiedrigsteEdge), 0.001) < 0)
				{
					pNiedrigsteEdge = pEdge;
				}
			}

			return pNiedrigsteEdge;
		}

		/// <summary>
		/// The threshold depends on the chosen standard: below 10 for FachRegel_2009, and below 5
		/// for EUROCODE2005 and for any other setting. For example, a slope of 7 counts as flat
		/// under FachRegel_2009 but not under EUROCODE2005.
		/// </summary>
		private static bool IstFlachdachBzglAktuellerNorm(CBaseWindsogDocument pDoc, CBerechnungsObject pBerechnungsObject)
		{
			if (pDoc.m_BaseWindsogDaten.m_Steildach_Windsognorm == Types.T_WindsogSteildach_Windsognorm.EUROCODE2005)
			{
				return pBerechnungsObject.DachNeigung < 5;
			}

			if (pDoc.m_BaseWindsogDaten.m_Steildach_Windsognorm == Types.T_WindsogSteildach_Windsognorm.FachRegel_2009)
			{
				return pBerechnungsObject.DachNeigung < 10;
			}

			return pBerechnungsObject.DachNeigung < 5;
		}

		/// <summary>
		/// True only if every object is flat, and true for an empty array, so callers must check
		/// Count first, as the flat-roof path does.
		/// </summary>
		private static bool IstFlachdachBzglAktuellerNorm(CBaseWindsogDocument pDoc, CBerechnungsObjectArray Array)
		{
			for (int i = 0; i < Array.Count; i++)
			{
				if (!IstFlachdachBzglAktuellerNorm(pDoc, Array[i]))
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Tries each edge as the rectangle's base over the vertices of all polygons and keeps the
		/// largest result by Compare. A new NewR instance is created on each pass, so Merker keeps
		/// the largest rectangle found so far. With no
		/// edges, the empty default rectangle is returned, and callers test HabeDaten.
		/// </summary>
		public static CGroesstesUmschliessendeRechteck GetGroesstesUmschliessendeRechteck(List<CEdge> Edges, List<CPolygon> PolygonArray)
		{
			CGroesstesUmschliessendeRechteck NewR = new CGroesstesUmschliessendeRechteck();
			CGroesstesUmschliessendeRechteck Merker = new CGroesstesUmschliessendeRechteck();

            // All vertices of all polygons are gathered once and shared by every candidate edge.
            List<CVertex> Punkte = new List<CVertex>();
            for (int i = 0; i < PolygonArray.Count; i++)
            {
                List<CVertex> PolygonVertices = PolygonArray[i].GetVertices();
                Punkte.AddRange(PolygonVertices);
            }


            for (int i = 0; i < Edges.Count; i++)
			{
				CEdge pEdge = Edges[i];

                NewR = new CGroesstesUmschliessendeRechteck();
                NewR.Init(pEdge, Punkte);


				// A tie keeps the rectangle from the earlier edge.
				if (Merker.Compare(NewR) < 0)
				{
					Merker = NewR;
				}
			}

			return Merker;
		}
		/// <summary>
		/// Single-edge overload: measures the rectangle with only this edge as its base.
		/// </summary>
		public static CGroesstesUmschliessendeRechteck GetGroesstesUmschliessendeRechteck(CEdge pEdge, List<CPolygon> PolygonArray)
		{
			List<CEdge> Edges = new List<CEdge>();
			Edges.Add(pEdge);
			return GetGroesstesUmschliessendeRechteck(Edges, PolygonArray);
		}



		/// <summary>
		/// IndexFlaeche counts only the polygons that are roof faces, in set order, not all
		/// polygons of the set. This matches the counting in
		/// GetIndexAusmittlungsPolygonMitEckenzahlUndDachneigung. Any out-of-range or negative
		/// index returns false, including the -1 that method returns when nothing matches. If the
		/// face is found but the edge index is not, pPolygon stays set and pEdge is null.
		/// </summary>
		private static bool InitPolygonEdge(CBaseWindsogDocument pDoc, CPolygonSet PolygonSet, out CPolygon pPolygon, out CEdge pEdge, int IndexFlaeche, int IndexEdge)
        {
			List<CPolygon> DachflaechenArray = new List<CPolygon>();
            for (int i = 0; i < PolygonSet.Polygone.Count; i++)
            {
                CPolygon pNormDachtypPolygon = PolygonSet.Polygone[i];
            	if (CEigenschaftenNamen.IstDachflaeche(pNormDachtypPolygon))
                {
					DachflaechenArray.Add(pNormDachtypPolygon);
				}
			}


			pPolygon = null;
			pEdge = null;

			if (IndexFlaeche < 0 || IndexFlaeche >= DachflaechenArray.Count)
			{
				return false;
			}

			pPolygon = DachflaechenArray[IndexFlaeche];

			if (IndexEdge < 0 || IndexEdge >= pPolygon.Edges.Count)
			{
				return false;
			}

			pEdge = pPolygon.Edges[IndexEdge];

			return true;
		}

		/// <summary>
		/// Adds nothing, without any signal, when the roof type has no document item or the face
		/// and edge indices do not resolve. The array is still fetched from pBerechnungsObject
		/// before these checks.
		/// </summary>
		private static void AddKantenBerechnung(CBaseWindsogDocument pDoc, CBerechnungsObject pBerechnungsObject, CBaseNormDachtyp pBaseNormDachtyp, CEdge pEdge, int IndexFlaeche, int IndexEdge)
		{
			CKantenBerechnungArray KantenBerechnungArray = pBerechnungsObject.GetKantenBerechnungArray(pEdge);

			CNormDachtypItem pNormDachtypItem = pDoc._NormDachtypItemArray.GetItem(pBaseNormDachtyp);
			if (pNormDachtypItem == null)
			{
				return;
			}

			CKantenBerechnung NewItem = new CKantenBerechnung();
			NewItem.pBerechnungsObject = pBerechnungsObject;
			NewItem.pEdgeBerechnungsObject = pEdge;
			NewItem.pNormDachtyp = pBaseNormDachtyp;

			if (!InitPolygonEdge(pDoc, pNormDachtypItem.PolygonSet, out NewItem.pNormDachtypPolygon, out NewItem.pNormDachtypEdge, IndexFlaeche, IndexEdge))
			{
				return;
			}

			KantenBerechnungArray.Add(NewItem);
		}




		/// <summary>
		/// Works edge by edge. If the object is not flat under the current standard, it adds
		/// nothing.
		/// </summary>
		public static void PreinitNormdachtyp_Flachdach(CBaseWindsogDocument pDoc, List<CPolygon> PolygonArray, CBerechnungsObject pBerechnungsObject)
		{
			if (!IstFlachdachBzglAktuellerNorm(pDoc, pBerechnungsObject))
			{
				return;
			}



			for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
			{
				CEdge pEdge = pBerechnungsObject.pPolygon.Edges[i];
				CEdge pOriginalEdge = pBerechnungsObject.pOriginalPolygon.Edges[i];

				CBerechnungsObjectArray BaseGrafikObjectNachbarBereichArray = new CBerechnungsObjectArray();
				// Neighbours are looked up across the original edge, not the working one.
				CNachbarFlaechen.GetNachbarFlaechen(pDoc, pOriginalEdge, pBerechnungsObject, BaseGrafikObjectNachbarBereichArray);

				// A shared border with only flat neighbours gets an ignore-calculation roof type
				// instead of a flat-roof type.
				if (BaseGrafikObjectNachbarBereichArray.Count > 0 && IstFlachdachBzglAktuellerNorm(pDoc, BaseGrafikObjectNachbarBereichArray))
				{
					CNormDachtypIgnoriereBerechnung NewIgnoriereBerechnungNormDachtyp = new CNormDachtypIgnoriereBerechnung();
					CBaseNormDachtyp pIgnoriereBerechnungNormDachtyp = pDoc._NormDachtypItemArray.AddOrDeleteIfExist(NewIgnoriereBerechnungNormDachtyp);

					if (pIgnoriereBerechnungNormDachtyp != null)
					{
						AddKantenBerechnung(pDoc, pBerechnungsObject, pIgnoriereBerechnungNormDachtyp, pEdge, 0, 0);
					}
				}
				else
				{
					CGroesstesUmschliessendeRechteck R = GetGroesstesUmschliessendeRechteck(pEdge, PolygonArray);
					if (R.HabeDaten())
					{
						// Two candidates are built with length and width swapped. If R measures 20
						// by 10, the first is Laenge 20 and Breite 10, the second Laenge 10 and
						// Breite 20.
						CNormDachtypFlachdach NewNormDachtypFlachdach1 = new CNormDachtypFlachdach();
						NewNormDachtypFlachdach1.Dialog.m_Laenge = R.Laenge;
						NewNormDachtypFlachdach1.Dialog.m_Breite = R.Breite;
						NewNormDachtypFlachdach1.Dialog.m_Attika = pDoc.m_BaseWindsogDaten.m_GewuenschteAttikaHoehe;

						CNormDachtypFlachdach NewNormDachtypFlachdach2 = new CNormDachtypFlachdach();
						NewNormDachtypFlachdach2.Dialog.m_Breite = R.Laenge;
						NewNormDachtypFlachdach2.Dialog.m_Laenge = R.Breite;
						NewNormDachtypFlachdach2.Dialog.m_Attika = pDoc.m_BaseWindsogDaten.m_GewuenschteAttikaHoehe;

						// The swapped candidate is tried first. If the document returns an entry
						// for it, this edge is linked to template edge 1. Otherwise the unswapped
						// candidate is registered and the edge is linked to template edge 0.
						CBaseNormDachtyp pBaseNormDachtyp = pDoc._NormDachtypItemArray.GetAndDeleteIfExist(NewNormDachtypFlachdach2);

						if (pBaseNormDachtyp != null)
						{
							AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge,  0, 1);
						}
                        else
                        {
							pBaseNormDachtyp = pDoc._NormDachtypItemArray.AddOrDeleteIfExist(NewNormDachtypFlachdach1);

                            if (pBaseNormDachtyp != null)
                            {
								AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, 0, 0);
                            }
                        }

                    }
				}
			}
		}

		/// <summary>
		/// An eave whose original edge lies more than 0.001 above the given lowest edge counts as
		/// high; all others count as low. The caller passes the lowest edge of the whole original
		/// polygon, not just the lowest eave.
		/// </summary>
		private static void KlassifiziereTraufen(CEdge pNiedrigsteEdge, List<CEdge> UnspezifizierteTraufen, List<CEdge> OriginalUnspezifizierteTraufen, List<CEdge> NiedrigeTraufen, List<CEdge> HoheTraufen)
		{
			for (int i = 0; i < UnspezifizierteTraufen.Count; i++)
			{
				CEdge pEdge = UnspezifizierteTraufen[i];
				CEdge pOriginalEdge = OriginalUnspezifizierteTraufen[i];

				if (CCompare.Compare(GetMinZ(pOriginalEdge), GetMinZ(pNiedrigsteEdge), 0.001) > 0)
				{
					HoheTraufen.Add(pEdge);
				}
				else
				{
					NiedrigeTraufen.Add(pEdge);
				}
			}
		}

		/// <summary>
		/// Verges whose original edge lies higher than the lowest original verge (beyond 0.001)
		/// count as high; all others count as low. The lists are index-aligned.
		/// </summary>
		private static void KlassifiziereOrtgaenge(List<CEdge> Ortgaenge, List<CEdge> OriginalOrtgaenge, List<CEdge> NiedrigeOrtgaenge, List<CEdge> HoheOrtgaenge)
		{
			// With no verges this is null, but the loop below then runs zero times, so it is never
			// dereferenced.
			CEdge pNiedrigsteEdge = GetNiedrigsteEdge(OriginalOrtgaenge);

			for (int i = 0; i < Ortgaenge.Count; i++)
			{
				CEdge pEdge = Ortgaenge[i];
				CEdge pOriginalEdge = OriginalOrtgaenge[i];

				if (CCompare.Compare(GetMinZ(pOriginalEdge), GetMinZ(pNiedrigsteEdge), 0.001) > 0)
				{
					HoheOrtgaenge.Add(pEdge);
				}
				else
				{
					NiedrigeOrtgaenge.Add(pEdge);
				}
			}
		}

		/// <summary>
		/// Builds a mono-pitch roof type for each edge. It requires a non-flat slope, no ridge, and
		/// at least one eave.
		/// </summary>
		public static void PreinitNormdachtyp_Pultdach(CBaseWindsogDocument pDoc, List<CPolygon> PolygonArray, CBerechnungsObject pBerechnungsObject)
		{
			List<CEdge> TraufenArray = new List<CEdge>();
			List<CEdge> OriginalTraufenArray = new List<CEdge>();
			
			List<CEdge> TraufenArray1 = new List<CEdge>();
			List<CEdge> TraufenArray2 = new List<CEdge>();

			List<CEdge> OrtgaengeArray = new List<CEdge>();
			List<CEdge> OriginalOrtgaengeArray = new List<CEdge>();
			
			List<CEdge> HoheOrtgaenge = new List<CEdge>();
			List<CEdge> NiedrigeOrtgaenge = new List<CEdge>();
			List<CEdge> FirstGratKnickArray = new List<CEdge>();

			if (IstFlachdachBzglAktuellerNorm(pDoc, pBerechnungsObject))
			{
				return;
			}

			// Any ridge edge rules out a mono-pitch roof.
			if (GetKanten("First", FirstGratKnickArray, pBerechnungsObject))
			{
				return;
			}

			GetKanten("Traufe", TraufenArray, OriginalTraufenArray, pBerechnungsObject);

			GetKanten("niedrige Traufe", TraufenArray1, pBerechnungsObject);
			GetKanten("hohe Traufe", TraufenArray2, pBerechnungsObject);

			// Set when eaves were explicitly tagged low or high. Only then are the hip, mansard
			// and break checks below skipped, and a missing verge tolerated.
			bool HabeHohUndNiedrigTraufen = TraufenArray1.Count + TraufenArray2.Count > 0;

			if (!HabeHohUndNiedrigTraufen)
			{
				if (GetKanten("Grat", FirstGratKnickArray, pBerechnungsObject))
				{
					return;
				}
				if (GetKanten("Mansardknick", FirstGratKnickArray, pBerechnungsObject))
				{
					return;
				}
				if (GetKanten("Dachknick", FirstGratKnickArray, pBerechnungsObject))
				{
					return;
				}
			}

			GetKanten("Traufe", TraufenArray, OriginalTraufenArray, pBerechnungsObject);
            GetKanten("niedrige Traufe", TraufenArray1, pBerechnungsObject);
            GetKanten("hohe Traufe", TraufenArray2, pBerechnungsObject);

			if (TraufenArray.Count > 0)
			{
				// Plain "Traufe" edges have no low/high tag, so they are sorted into the two lists
				// by height against the lowest edge of the whole original polygon.
				CEdge pNiedrigsteEdge = GetNiedrigsteEdge(pBerechnungsObject.pOriginalPolygon.Edges);
				if (pNiedrigsteEdge == null)
				{
					return;
				}

				KlassifiziereTraufen(pNiedrigsteEdge, TraufenArray, OriginalTraufenArray, TraufenArray1, TraufenArray2);
			}

			int AnzTraufen = TraufenArray1.Count + TraufenArray2.Count;
			if (AnzTraufen == 0)
			{
				return;
			}

			// Without verges, continuing is allowed only if explicit low or high eaves were
			// tagged.
			if (!GetKanten("Ortgang", OrtgaengeArray, OriginalOrtgaengeArray, pBerechnungsObject) && !HabeHohUndNiedrigTraufen)
			{
				return;
			}

			KlassifiziereOrtgaenge(OrtgaengeArray, OriginalOrtgaengeArray, NiedrigeOrtgaenge, HoheOrtgaenge);

			for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
			{
				CEdge pEdge = pBerechnungsObject.pPolygon.Edges[i];

                // Every edge gets its own rectangle measured from that edge.
                CGroesstesUmschliessendeRechteck R = GetGroesstesUmschliessendeRechteck(pEdge, PolygonArray);
                if (R.HabeDaten())
                {
					CNormDachtypPultdach NewNormDachtypPultdach = new CNormDachtypPultdach();

					// For a verge edge, R's Laenge goes to m_Breite and R's Breite to m_Laenge;
					// every other edge keeps them as measured.
					if (OrtgaengeArray.IndexOf(pEdge) >= 0)
					{
						NewNormDachtypPultdach.Dialog.m_Breite = R.Laenge;
						NewNormDachtypPultdach.Dialog.m_Laenge = R.Breite;
					}
					else
					{
						NewNormDachtypPultdach.Dialog.m_Laenge = R.Laenge;
						NewNormDachtypPultdach.Dialog.m_Breite = R.Breite;
					}
					NewNormDachtypPultdach.Dialog.m_Neigung = pBerechnungsObject.DachNeigung;
					// Verges above the lowest verge switch the ortgang option to NurHhoch.
					if (HoheOrtgaenge.IndexOf(pEdge) >= 0)
					{
						NewNormDachtypPultdach.Dialog.m_OrtgangOption = T_PultdachOrtgangOption.NurHhoch;
					}



					// Registered for every edge that has a rectangle, even one that then matches
					// none of the lists below and gets no edge link.
					CBaseNormDachtyp pBaseNormDachtyp = pDoc._NormDachtypItemArray.AddOrDeleteIfExist(NewNormDachtypPultdach);

					// Low eaves map to template edge 0, high eaves to edge 2 and verges to edge 1.
					// The first matching list wins.
					if (TraufenArray1.IndexOf(pEdge) >= 0)
					{
						AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, 0, 0);
					}
					else if (TraufenArray2.IndexOf(pEdge) >= 0)
					{
						AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, 0, 2);
					}
					else if (OrtgaengeArray.IndexOf(pEdge) >= 0)
					{
						AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, 0, 1);
					}


				}
			}
		}


		/// <summary>
		/// For each object, its eave edge is taken from "Traufe" plus "niedrige Traufe" together.
		/// Objects without exactly one such edge hit the assertion and are skipped. A slope goes
		/// into DN1 when the object's eave length is within 0.01 of Laenge. The call succeeds only
		/// if DN1 ends with exactly one entry. For example, eaves of 12, 12, 8 and 8 with slopes
		/// 30, 30, 45 and 45 give 30 for Laenge 12.
		/// </summary>
		private static bool GetDachneigungZuLaenge(CBerechnungsObjectArray GesamtBerechnungsObjectArray, double Laenge, out double Neigung)
		{
			List<CEdge> EdgeArray = new List<CEdge>();

            List<double> DN1 = new List<double>();
            List<double> DN2 = new List<double>();

			for (int i = 0; i < GesamtBerechnungsObjectArray.Count; i++)
			{
				CBerechnungsObject R = GesamtBerechnungsObjectArray[i];

				EdgeArray.Clear();
				CPreinitNormdachtyp.GetKanten("Traufe", EdgeArray, R);

                CPreinitNormdachtyp.GetKanten("niedrige Traufe", EdgeArray, R);

				if (EdgeArray.Count != 1)
				{
					CObject.ASSERT(false);
					continue;
				}

				CEdge pEdge = EdgeArray[0];

				double DN = R.DachNeigung;
				if (Math.Abs(Laenge - pEdge.GetLaenge()) <= 0.01)
				{
					CListHelper.AddIfNotExist(DN1, DN);
				}
				else
				{
					CListHelper.AddIfNotExist(DN2, DN);
				}
			}

			if (DN1.Count == 1)
			{
				Neigung = DN1[0];
				return true;
			}

			Neigung = 0;
			return false;
		}

		private static double GetPolygonNeigung(CPolygon pPolygon)
		{
            return pPolygon.GetNeigung();
        }

		/// <summary>
		/// Compares absolute values within 0.2, so the sign of the polygon slope is ignored. For
		/// example, -29.9 against 30 differs by 0.1 and counts as identical.
		/// </summary>
		private static bool DachneigungIdentisch(CPolygon pPolygon, double DN)
		{
			return Math.Abs(Math.Abs(GetPolygonNeigung(pPolygon)) - Math.Abs(DN)) <= 0.2;
		}

		/// <summary>
		/// Returns the roof-face index of the first face with the given vertex count and a matching
		/// slope, and -1 with an assertion if there is none. For example, faces [triangle 45, quad
		/// 30, quad 45] with 4 vertices and slope 45 give index 2.
		/// </summary>
		private static int GetIndexAusmittlungsPolygonMitEckenzahlUndDachneigung(int CountVertices, double DN, CPolygonSet PolygonSet)
		{
			int ReturnIndex = 0;
			for (int i = 0; i < PolygonSet.Polygone.Count; i++)
			{
				CPolygon pNormDachtypPolygon = PolygonSet.Polygone[i];
				if (CEigenschaftenNamen.IstDachflaeche(pNormDachtypPolygon))
				{
					if (pNormDachtypPolygon.GetVertices().Count == CountVertices && DachneigungIdentisch(pNormDachtypPolygon, DN))
					{
						return ReturnIndex;
					}

					ReturnIndex++;
				}
			}

			CObject.ASSERT(false);
			return -1;
		}


		/// <summary>
		/// Builds one hipped-roof type for the object. It needs a non-flat slope, at least one eave
		/// or break edge, and at least one hip or valley.
		/// </summary>
		public static void PreinitNormdachtyp_Walmdach(CBerechnungsObjectArray GesamtBerechnungsObjectArray, CBaseWindsogDocument pDoc, List<CPolygon> PolygonArray, CBerechnungsObject pBerechnungsObject)
		{
			List<CEdge> UnspezifizierteKanten = new List<CEdge>();
			List<CEdge> UnspezifizierteTraufen = new List<CEdge>();
			List<CEdge> KehlenGrateArray = new List<CEdge>();
			List<CEdge> FirstArray = new List<CEdge>();
			List<CEdge> EckenArray = new List<CEdge>();

			if (IstFlachdachBzglAktuellerNorm(pDoc, pBerechnungsObject))
			{
				return;
			}

			CPreinitNormdachtyp.GetKanten("First", FirstArray, pBerechnungsObject);
			bool HabeFirst = FirstArray.Count > 0;

			CPreinitNormdachtyp.GetKanten("Traufe", UnspezifizierteTraufen, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("niedrige Traufe", UnspezifizierteTraufen, pBerechnungsObject);
			// Without a ridge, high eaves are put into FirstArray and take the ridge's role, so
			// they map to template edge 2 later.
			if (HabeFirst)
			{
				CPreinitNormdachtyp.GetKanten("hohe Traufe", UnspezifizierteTraufen, pBerechnungsObject);
			}
			else
			{
				CPreinitNormdachtyp.GetKanten("hohe Traufe", FirstArray, pBerechnungsObject);
			}

			CPreinitNormdachtyp.GetKanten("Mansardknick", UnspezifizierteKanten, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("Dachknick", UnspezifizierteKanten, pBerechnungsObject);

			// EckenArray is copied now, before the break edges are merged into
			// UnspezifizierteTraufen below, and it is the base for the rectangle.
			EckenArray.AddRange(UnspezifizierteTraufen);
			EckenArray.AddRange(UnspezifizierteKanten);
			if (EckenArray.Count == 0)
			{
				return;
			}


			CPreinitNormdachtyp.GetKanten("Grat", KehlenGrateArray, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("Kehle", KehlenGrateArray, pBerechnungsObject);
			if (KehlenGrateArray.Count == 0)
			{
				return;
			}



			// Merged so that mansard and dachknick edges map to template edge 0 together with the
			// eaves.
			UnspezifizierteTraufen.AddRange(UnspezifizierteKanten);
			CGroesstesUmschliessendeRechteck R = CPreinitNormdachtyp.GetGroesstesUmschliessendeRechteck(EckenArray, PolygonArray);
            if (!R.HabeDaten())
            {
                return;
            }



			CNormDachtypWalmdach NewNormDachtypWalmdach = new CNormDachtypWalmdach();
			NewNormDachtypWalmdach.Dialog.m_Laenge = R.Laenge;
			NewNormDachtypWalmdach.Dialog.m_Breite = R.Breite;
		
			// Only with a ridge and a square footprint, where the sides differ by less than 0.01.
			// For example, 10 by 10 becomes 11 by 10.
			if (FirstArray.Count > 0 && Math.Abs(NewNormDachtypWalmdach.Dialog.m_Laenge - NewNormDachtypWalmdach.Dialog.m_Breite) < 0.01)
			{
				NewNormDachtypWalmdach.Dialog.m_Laenge += 1; // Damit beim Edit-Dialog dann die Wahl auf der First ist
			}

			{
				double OptDachNeigungZuGesuchtDachlaenge1;

				// With exactly four objects, each pair of opposite faces gets the slope found for
				// its eave length: length for slopes 1 and 3, width for 2 and 4. Both lookups must
				// succeed, otherwise all four use this object's slope.
				if (GesamtBerechnungsObjectArray.Count == 4 &&
					GetDachneigungZuLaenge(GesamtBerechnungsObjectArray, NewNormDachtypWalmdach.Dialog.m_Laenge, out OptDachNeigungZuGesuchtDachlaenge1) &&
					GetDachneigungZuLaenge(GesamtBerechnungsObjectArray, NewNormDachtypWalmdach.Dialog.m_Breite, out double OptDachNeigungZuGesuchtDachlaenge2))
				{
					NewNormDachtypWalmdach.Dialog.m_Neigung1 = OptDachNeigungZuGesuchtDachlaenge1;
					NewNormDachtypWalmdach.Dialog.m_Neigung2 = OptDachNeigungZuGesuchtDachlaenge2;
					NewNormDachtypWalmdach.Dialog.m_Neigung3 = NewNormDachtypWalmdach.Dialog.m_Neigung1;
					NewNormDachtypWalmdach.Dialog.m_Neigung4 = NewNormDachtypWalmdach.Dialog.m_Neigung2;
				}
				else
				{
					NewNormDachtypWalmdach.Dialog.m_Neigung1 = pBerechnungsObject.DachNeigung;
					NewNormDachtypWalmdach.Dialog.m_Neigung2 = pBerechnungsObject.DachNeigung;
					NewNormDachtypWalmdach.Dialog.m_Neigung3 = pBerechnungsObject.DachNeigung;
					NewNormDachtypWalmdach.Dialog.m_Neigung4 = pBerechnungsObject.DachNeigung;
				}
			}


            CBaseNormDachtyp pBaseNormDachtyp = pDoc._NormDachtypItemArray.AddOrDeleteIfExist(NewNormDachtypWalmdach);

			CNormDachtypItem pNormDachtypItem = pDoc._NormDachtypItemArray.GetItem(pBaseNormDachtyp);
			if (pNormDachtypItem == null)
			{
				return;
			}


			// Without a ridge, this object's face in the template is the triangular hip end (3
			// vertices); with a ridge it is a four-cornered face.
			int Index;
			if (FirstArray.Count == 0)
			{
				Index = CPreinitNormdachtyp.GetIndexAusmittlungsPolygonMitEckenzahlUndDachneigung(3, pBerechnungsObject.DachNeigung, pNormDachtypItem.PolygonSet);
			}
			else
			{
				Index = CPreinitNormdachtyp.GetIndexAusmittlungsPolygonMitEckenzahlUndDachneigung(4, pBerechnungsObject.DachNeigung, pNormDachtypItem.PolygonSet);
			}
			if (Index < 0)
			{
				CObject.ASSERT(false);
				return;
			}


			// Eaves and breaks map to template edge 0, hips and valleys to edge 1, and ridge edges
			// to edge 2. The first matching list wins.
			for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
			{
                CEdge pEdge = pBerechnungsObject.pPolygon.Edges[i];

				if (UnspezifizierteTraufen.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 0);
				}
				else if (KehlenGrateArray.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 1);
				}
				else if (FirstArray.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 2);
				}
			}
		}


		public static bool IstTrogdachTeilflaeche(CBerechnungsObject pBerechnungsObject)
		{
			// Decided from the original polygon, not the working one.
			return CTrogdachHelper.IstTrogdachTeilflaeche(pBerechnungsObject.pOriginalPolygon);
		}
		/// <summary>
		/// Builds one gable roof type for the object. It requires a non-flat slope and verges.
		/// Without mansard or break edges, both an eave and a ridge are also required.
		/// </summary>
		public static void PreinitNormdachtyp_Satteldach(CBerechnungsObjectArray GesamtBerechnungsObjectArray, CBaseWindsogDocument pDoc, List<CPolygon> PolygonArray, CBerechnungsObject pBerechnungsObject)
		{
			List<CEdge> MansardknickarrayArray = new List<CEdge>();
			List<CEdge> TraufenArray = new List<CEdge>();
			List<CEdge> OrtgangArray = new List<CEdge>();
			List<CEdge> FirstgangArray = new List<CEdge>();

			if (IstFlachdachBzglAktuellerNorm(pDoc, pBerechnungsObject))
			{
				return;
			}

			if (!GetKanten("Ortgang", OrtgangArray, pBerechnungsObject))
			{
				return;
			}

			CPreinitNormdachtyp.GetKanten("Traufe", TraufenArray, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("First", FirstgangArray, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("Mansardknick", MansardknickarrayArray, pBerechnungsObject);
			CPreinitNormdachtyp.GetKanten("Dachknick", MansardknickarrayArray, pBerechnungsObject);
			if (MansardknickarrayArray.Count == 0)
			{
				if (TraufenArray.Count == 0)
				{
					return;
				}
				if (FirstgangArray.Count == 0)
				{
					return;
				}
			}

			// Break edges count as eaves, both for the rectangle and for the mapping to template
			// edge 0.
			TraufenArray.AddRange(MansardknickarrayArray);

			CGroesstesUmschliessendeRechteck R = CPreinitNormdachtyp.GetGroesstesUmschliessendeRechteck(TraufenArray, PolygonArray);
			if (!R.HabeDaten())
			{
				return;
			}



			CNormDachtypSatteldach NewNormDachtypSatteldach;

			// A trough-roof part gets a CNormDachtypTrogdach, which fills the same dialog fields
			// through the CNormDachtypSatteldach variable.
			if (IstTrogdachTeilflaeche(pBerechnungsObject))
			{
				NewNormDachtypSatteldach = new CNormDachtypTrogdach();
			}
			else
			{
				NewNormDachtypSatteldach = new CNormDachtypSatteldach();
			}
			NewNormDachtypSatteldach.Dialog.m_Laenge = R.Laenge;
			NewNormDachtypSatteldach.Dialog.m_Breite = R.Breite;
			{
				// With exactly two objects, the slopes come from both in array order. Otherwise
				// both slopes equal this object's slope.
				if (GesamtBerechnungsObjectArray.Count == 2)
				{
					NewNormDachtypSatteldach.Dialog.m_Neigung1 = GesamtBerechnungsObjectArray[0].DachNeigung;
					NewNormDachtypSatteldach.Dialog.m_Neigung2 = GesamtBerechnungsObjectArray[1].DachNeigung;
				}
				else
				{
					NewNormDachtypSatteldach.Dialog.m_Neigung1 = pBerechnungsObject.DachNeigung;
					NewNormDachtypSatteldach.Dialog.m_Neigung2 = pBerechnungsObject.DachNeigung;
				}
			}



			CBaseNormDachtyp pBaseNormDachtyp = pDoc._NormDachtypItemArray.AddOrDeleteIfExist(NewNormDachtypSatteldach);
			

			CNormDachtypItem pNormDachtypItem = pDoc._NormDachtypItemArray.GetItem(pBaseNormDachtyp);
			if (pNormDachtypItem == null)
			{
				return;
			}
			for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
			{
				CEdge pEdge = pBerechnungsObject.pPolygon.Edges[i];
				// The four-cornered face with this object's slope is looked up on every pass. If
				// it returns -1, AddKantenBerechnung adds nothing, because InitPolygonEdge rejects
				// negative indices.
				int Index = CPreinitNormdachtyp.GetIndexAusmittlungsPolygonMitEckenzahlUndDachneigung(4, pBerechnungsObject.DachNeigung, pNormDachtypItem.PolygonSet);


				if (TraufenArray.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 0);
				}
				else if (OrtgangArray.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 1);
				}
				else if (FirstgangArray.IndexOf(pEdge) >= 0)
				{
					AddKantenBerechnung(pDoc, pBerechnungsObject, pBaseNormDachtyp, pEdge, Index, 2);
				}
			}
		}
	}
}
