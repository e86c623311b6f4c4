/*
 * Builds sloped faces above a closed outline by lifting a contour of edges in steps. Every contour
 * edge carries a plane, and each edge's plane is intersected with its successor's to give a ray at
 * the corner. The contour is moved up to the next height where a ray meets another plane or a
 * slope property changes. DoAusmittlungEdges performs one step: it emits a strip face per edge,
 * merging it into a face of the same plane or adding it as a new face with its plane appended to
 * PlaneArray, then builds, tidies and recurses on the contour at the new height. Ausmittlung and
 * NewAusmittlung drive this per outline, then merge close points and duplicate or overlapping
 * edges, rename the results and label edges by the faces that meet there. PlaneArray stays
 * index-aligned with the set's Polygone (null for polygons without a plane), and
 * DoAusmittlungEdges, VerbindeAllePolygone and Ausmittlung update both together.
 */
using System;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using System.Collections.Generic;
using Xamarin.Forms;
using static ObbeNex.CObject;

namespace FenbeVan.Ausmittlung
{
	/// <summary>
	/// Holds only static helpers and two static fields; the state they work on is the contour
	/// lists, polygon sets and PlaneArray passed in by the caller. Contour edges find their
	/// neighbours by == on shared vertex objects and by a differing OriginalNummer, so the
	/// splitting, snapping and joining helpers keep neighbouring edges on the same vertex objects.
	/// </summary>
	public class CAusmittlungHelper
	{
		/// <summary>
		/// Result of TestEdgeConvexConcave; KlassifiziereKanten picks an edge's label from it.
		/// </summary>
		public enum T_Edge_Typ
		{
			EDGE_FLAT = 0,
			EDGE_CONVEX = 1,
			EDGE_CONCAVE = 2,
		}

		/// <summary>
		/// Shared tolerance of 9e-3 for treating points as the same, edges as too short and points
		/// as lying on a line. Changing it shifts nearly every merge and split decision in the
		/// class.
		/// </summary>
		private static double GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()
		{
			return 9e-3;
		}

		/// <summary>
		/// Built from three points at z = 0. GetSchnittpolygone uses it in place of a polygon whose
		/// PlaneArray slot is null. It is one shared static instance, so any change to it is seen
		/// by every later caller.
		/// </summary>
		public static FenbeVan.BasePolygon.CPlane XYEbene = new FenbeVan.BasePolygon.CPlane(new FenbeVan.BasePolygon.CVertex(0, 0, 0), new FenbeVan.BasePolygon.CVertex(1, 0, 0), new FenbeVan.BasePolygon.CVertex(1, 1, 0));

		/// <summary>
		/// Returns the first edge in list order whose vertex at FirstIndex is pVertex by ==,
		/// skipping every edge with the same OriginalNummer as pCurrentAusmittlungEdge. The skip
		/// keeps the pieces of one split edge from being taken as each other's neighbour. Returns
		/// null when no edge matches.
		/// </summary>
		public static CAusmittlungEdge FindeNextEdge(List<CAusmittlungEdge> Array, CAusmittlungEdge pCurrentAusmittlungEdge, CVertex pVertex, int FirstIndex, int SecondIndex)
		{
			foreach (CAusmittlungEdge pAusmittlungEdge in Array)
			{
				if (pAusmittlungEdge.OriginalNummer != pCurrentAusmittlungEdge.OriginalNummer)
				{
					if (pAusmittlungEdge.pEdge.Vertices[FirstIndex] == pVertex)
					{
						return pAusmittlungEdge;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Edge that starts at pVertex; when pVertex is the current edge's end, this is its
		/// successor.
		/// </summary>
		public static CAusmittlungEdge FindeNext(List<CAusmittlungEdge> Array, CAusmittlungEdge pCurrentAusmittlungEdge, CVertex pVertex)
		{
			return FindeNextEdge(Array, pCurrentAusmittlungEdge, pVertex, 0, 1);
		}

		/// <summary>
		/// Edge that ends at pVertex; when pVertex is the current edge's start, this is its
		/// predecessor.
		/// </summary>
		public static CAusmittlungEdge FindeLast(List<CAusmittlungEdge> Array, CAusmittlungEdge pCurrentAusmittlungEdge, CVertex pVertex)
		{
			return FindeNextEdge(Array, pCurrentAusmittlungEdge, pVertex, 1, 0);
		}

		/// <summary>
		/// Bridges over pAusmittlungEdge so the caller can remove it: the predecessor's end is
		/// moved onto the successor's start. pAusmittlungEdge itself is not changed here.
		/// </summary>
		public static void EdgeVerbinden(List<CAusmittlungEdge> AusmittlungEdges, CAusmittlungEdge pAusmittlungEdge)
		{
			CAusmittlungEdge pLast = FindeLast(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.p1);
			CAusmittlungEdge pNext = FindeNext(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.p2);

			// An isolated edge has nothing to relink.
			if (pLast == null && pNext == null)
			{
				return;
			}

			// Both neighbours are the same edge, as in a loop of two edges, so nothing is
			// relinked.
			if (pNext == pLast)
			{
				return;
			}

			// Only one neighbour exists: the ASSERT fires and the chain stays as it is.
			if (pLast == null || pNext==null)
			{
				ASSERT(false);
				return;
			}

			pLast.pEdge.p2 = pNext.pEdge.p1;
		}

		/// <summary>
		/// Uses a tolerance of 1e-3 on the z difference of p1 and p2, tighter than the 9e-3 used by
		/// KanteIstHorizontal.
		/// </summary>
		public static bool EdgeIstHorizontal(CEdge pEdge)
		{
			if (Math.Abs(pEdge.p1.z - pEdge.p2.z) < 1e-3)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the face spanned by the base segment v1→v2 and the two points v3, v4 above it.
		/// When v3 and v4 are closer than the shared tolerance, the face becomes the triangle v1,
		/// v2, v3; this is how an edge that shrinks to a point is closed off.
		/// </summary>
		public static CPolygon BauePolygon(CPolygonSet pPolygonSet, CVertex v1, CVertex v2, CVertex v3, CVertex v4)
		{
			if (v3.GetLaenge(v4) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
			{
				return CMakePolygon.MakePolygon3(pPolygonSet, v1, v2, v3, false);
			}

			return CMakePolygon.MakePolygon4(pPolygonSet, v1, v2, v3, v4, false);
		}

		/// <summary>
		/// Intersects the lines A + r·(B − A) and C + s·(D − C) in the plane. Example: A (0,0), B
		/// (2,0), C (1,−1), D (1,1) give Det1 = 4, r = 0.5 and s = 0.5, which is the point (1,0).
		/// </summary>
		public static bool SchnittPunkt2D(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double Dx, double Dy, out double r, out double s)
		{
			double Det1 = (Bx - Ax) * (Dy - Cy) - (By - Ay) * (Dx - Cx);

			// A Det1 near zero means the lines are parallel. They still count as meeting when two
			// endpoints coincide within 1e-5, and r and s then name those endpoints: 0 for A or C,
			// 1 for B or D.
			if (Math.Abs(Det1) < 1e-6)
			{
				if (Math.Abs(Ax - Cx) < 1e-5 && Math.Abs(Ay - Cy) < 1e-5)
				{
					//a1=a2
					r = 0; s = 0;
					return true;

				}
				else if (Math.Abs(Ax - Dx) < 1e-5 && Math.Abs(Ay - Dy) < 1e-5)
				{
					//a1=b2
					r = 0; s = 1;
					return true;

				}
				else if (Math.Abs(Bx - Cx) < 1e-5 && Math.Abs(By - Cy) < 1e-5)
				{
					//b1=a2
					r = 1; s = 0;
					return true;
				}
				else if (Math.Abs(Bx - Dx) < 1e-5 && Math.Abs(By - Dy) < 1e-5)
				{
					//b1=b2
					r = 1; s = 1;
					return true;
				}
			}


			// Parallel lines with no shared endpoint have no intersection. r and s are zeroed only
			// because out parameters must be assigned.
			if (Math.Abs(Det1) < 1e-6)
			{
				r = 0;
				s = 0;

				return false;
			}

			// Cramer's rule for the 2×2 system. r and s are not limited to 0..1, so callers get
			// line intersections, not segment intersections.
			r = ((Ay - Cy) * (Dx - Cx) - (Ax - Cx) * (Dy - Cy)) / Det1;
			s = ((Ay - Cy) * (Bx - Ax) - (Ax - Cx) * (By - Ay)) / Det1;

			return true;
		}

		/// <summary>
		/// Intersects in x and y with SchnittPunkt2D. It then accepts only if z1 = Az + r·Bz and z2
		/// = Cz + s·Dz, as computed here, agree within 1e-6.
		/// </summary>
		public static bool SchnittPunkt3D(double Ax, double Ay, double Az, double Bx, double By, double Bz, double Cx, double Cy, double Cz, double Dx, double Dy, double Dz, out double r, out double s)
		{
			if (!SchnittPunkt2D(Ax, Ay, Bx, By, Cx, Cy, Dx, Dy, out r, out s))
			{
				return false;
			}

			double z1 = Az + r * Bz;
			double z2 = Cz + s * Dz;

			if (Math.Abs(z1 - z2) < 1e-6)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Copies the Eigenschaften of the contour edge's CEdge onto pEdge, so split pieces and new
		/// contour edges carry the same properties as their source.
		/// </summary>
		public static void InitAusmittlungEdge(CEdge pEdge, CAusmittlungEdge pAusmittlungEdge)
		{
			pEdge.CopyEigenschaftenFrom(pAusmittlungEdge.pEdge);
		}

		/// <summary>
		/// Must run before SetzeEckenGrad, which only increments.
		/// </summary>
		public static void SetzeEckenGradnull(List<CAusmittlungEdge> Array)
		{
			foreach (CAusmittlungEdge pAusmittlungEdge in Array)
			{
				pAusmittlungEdge.pEdge.p1.Grad = 0;
				pAusmittlungEdge.pEdge.p2.Grad = 0;
			}
		}

		/// <summary>
		/// Counts, for each vertex, how many edges in Array touch it. A vertex inside a closed
		/// chain ends with Grad 2; the end of a dangling chain ends with 1.
		/// </summary>
		public static void SetzeEckenGrad(List<CAusmittlungEdge> Array)
		{
			foreach (CAusmittlungEdge pAusmittlungEdge in Array)
			{
				pAusmittlungEdge.pEdge.p1.Grad++;
				pAusmittlungEdge.pEdge.p2.Grad++;
			}
		}

		/// <summary>
		/// Splits the contour edge at pVertex. The edge keeps p1→pVertex, and a new edge pVertex→p2
		/// is added to Edges and returned wrapped in pNewAusmittlungEdge; both pieces share
		/// pVertex.
		/// </summary>
		public static void Auftrennen(List<CEdge> Edges, CAusmittlungEdge pAusmittlungEdge, out CAusmittlungEdge pNewAusmittlungEdge, CVertex pVertex)
		{
			pNewAusmittlungEdge = null;

			// No split when pVertex is already an endpoint within 1e-5. pNewAusmittlungEdge then
			// stays null, which callers test.
			if (pVertex.IstGleich(pAusmittlungEdge.pEdge.p1, 1e-5) || pVertex.IstGleich(pAusmittlungEdge.pEdge.p2, 1e-5))
			{
				return;
			}

			// These two edges only measure the lengths the pieces would have; neither is kept.
			CEdge pEdge1 = new CEdge(pAusmittlungEdge.pEdge.p1, pVertex);
			InitAusmittlungEdge(pEdge1, pAusmittlungEdge);
			CEdge pEdge2 = new CEdge(pAusmittlungEdge.pEdge.p2, pVertex);
			InitAusmittlungEdge(pEdge2, pAusmittlungEdge);
			double l1 = pEdge1.GetLaenge();
			double l2 = pEdge2.GetLaenge();

			// No split either when a piece would be shorter than 1e-3.
			if (l1 < 1e-3 || l2 < 1e-3)
			{
				return;
			}

			CEdge pNewEdge = new CEdge(pVertex, pAusmittlungEdge.pEdge.p2);
			InitAusmittlungEdge(pNewEdge, pAusmittlungEdge);
			Edges.Add(pNewEdge);

			pAusmittlungEdge.pEdge.p2 = pVertex;
			pNewAusmittlungEdge = new CAusmittlungEdge(pNewEdge, pAusmittlungEdge);
			// The new piece keeps the OriginalNummer, so FindeNext and FindeLast never pair it
			// with the part it was split from.
			pNewAusmittlungEdge.OriginalNummer = pAusmittlungEdge.OriginalNummer;
		}

		/// <summary>
		/// Counts edges other than pCurrentAusmittlungEdge whose vertex at Index (0 start, 1 end)
		/// is pVertex. The current edge is excluded by reference here, not by OriginalNummer.
		/// </summary>
		public static int CountEdgesMitStartpunkt(List<CAusmittlungEdge> Array, CAusmittlungEdge pCurrentAusmittlungEdge, CVertex pVertex, int Index)
		{
			int Nummer = 0;

			foreach (CAusmittlungEdge pAusmittlungEdge in Array)
			{
				if (pAusmittlungEdge != pCurrentAusmittlungEdge)
				{
					if (pAusmittlungEdge.pEdge.Vertices[Index] == pVertex)
					{
						Nummer++;
					}
				}
			}

			return Nummer;
		}


		/// <summary>
		/// Reverses any edge that runs against its neighbours: nothing starts at its end and
		/// nothing ends at its start, yet exactly one edge ends at its end and exactly one starts
		/// at its start. Example: for the chain A→B, C→B, C→D, the edge C→B has A→B ending at B and
		/// C→D starting at C, so it becomes B→C.
		/// </summary>
		public static void ResortEdgesFuerReihenfolgeEckpunkte(List<CAusmittlungEdge> AusmittlungEdges)
		{
			foreach (CAusmittlungEdge pAusmittlungEdge in AusmittlungEdges)
			{
				CVertex pVertex1 = pAusmittlungEdge.pEdge.p1;
				CVertex pVertex2 = pAusmittlungEdge.pEdge.p2;

				int Count1 = CountEdgesMitStartpunkt(AusmittlungEdges, pAusmittlungEdge, pVertex2, 0);
				int Count2 = CountEdgesMitStartpunkt(AusmittlungEdges, pAusmittlungEdge, pVertex1, 1);
				int Count1_1 = CountEdgesMitStartpunkt(AusmittlungEdges, pAusmittlungEdge, pVertex2, 1);
				int Count2_2 = CountEdgesMitStartpunkt(AusmittlungEdges, pAusmittlungEdge, pVertex1, 0);

				if (Count1 == 0 && Count2 == 0 && Count1_1 == 1 && Count2_2 == 1)
				{
					// Edges are checked in list order, so a reversal already changes the counts
					// seen by later edges.
					pAusmittlungEdge.pEdge.p2 = pVertex1;
					pAusmittlungEdge.pEdge.p1 = pVertex2;
				}
			}
		}


		/// <summary>
		/// Splits edges where another edge's start vertex touches their interior (a T junction),
		/// and reconnects the chains so they run through the junction on shared vertices.
		/// </summary>
		public static void AusmittlungEdgesSchneiden(List<CAusmittlungEdge> AusmittlungEdges, List<CEdge> Edges, List<CVertex> Vertices)
		{
			// Runs first so that Vertices[0] is the chain-order start for every edge checked
			// below.
			ResortEdgesFuerReihenfolgeEckpunkte(AusmittlungEdges);

			for (int i = 0; i < AusmittlungEdges.Count; i++)
			{
				CAusmittlungEdge pAusmittlungEdge = AusmittlungEdges[i];
				CVertex pVertex = pAusmittlungEdge.pEdge.Vertices[0];

				// Only start vertices that have a predecessor are used; an isolated start is
				// skipped.
				if (FindeLast(AusmittlungEdges, pAusmittlungEdge, pVertex) == null)
				{
					continue;
				}

				double r;

				for (int j = 0; j < AusmittlungEdges.Count; j++)
				{
					if (j != i)
					{
						CAusmittlungEdge pOtherEdge = AusmittlungEdges[j];

						// The code uses r as the x, y distance of pVertex from the other edge and
						// t as its parameter along that edge. Requiring t in 0.01..0.99 excludes
						// contacts at the edge's ends.
						pOtherEdge.pEdge.GetAbstand(pVertex.x, pVertex.y, out r, out var t);

						if (Math.Abs(r) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && t >= 0.01 && t <= 0.99)
						{
							CVertex SchnittPunkt = pOtherEdge.pEdge.GetPointOnEdge(t);
							// The point is added to Vertices even when Auftrennen declines to
							// split.
							Vertices.Add(SchnittPunkt);
							Auftrennen(Edges, pOtherEdge, out var pNewAusmittlungEdge, SchnittPunkt);

							if (pNewAusmittlungEdge != null)
							{
								// The new piece is inserted right after the edge it came from. The
								// loop bound reads Count on every pass, so the new piece is also
								// checked against pVertex.
								AusmittlungEdges.Insert(j + 1, pNewAusmittlungEdge);

								CVertex pV1 = pOtherEdge.pEdge.Vertices[0];
								CVertex pV2 = pOtherEdge.pEdge.Vertices[1];
								CVertex pN1 = pNewAusmittlungEdge.pEdge.Vertices[0];
								CVertex pN2 = pNewAusmittlungEdge.pEdge.Vertices[1];

								// Rewires the junction by proximity. The current edge's start
								// takes the first of pV2 or pN2 that lies within tolerance of
								// pVertex, and whichever piece starts within tolerance gets
								// pVertex, where the current edge's predecessor ends. The current
								// edge thus continues from one piece and the predecessor into the
								// other.
								r = pVertex.GetLaenge(pV2);

								if (Math.Abs(r) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
								{
									pAusmittlungEdge.pEdge.Vertices[0] = pV2;
								}
								else
								{
									r = pVertex.GetLaenge(pN2);

									if (Math.Abs(r) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
									{
										pAusmittlungEdge.pEdge.Vertices[0] = pN2;
									}
									else
									{
										ASSERT(false);
									}
								}

								r = pVertex.GetLaenge(pV1);

								if (Math.Abs(r) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
								{
									pOtherEdge.pEdge.Vertices[0] = pVertex;
								}
								else
								{
									r = pVertex.GetLaenge(pN1);

									if (Math.Abs(r) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
									{
										pNewAusmittlungEdge.pEdge.Vertices[0] = pVertex;
									}
									else
									{
										ASSERT(false);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True when both vertices of pNextAusmittlungEdge lie within tolerance of
		/// pAusmittlungEdge's line in x, y and the two overlap. Overlap means an endpoint projects
		/// strictly inside (0.01..0.99), or the first vertex lies before the start and the second
		/// after the end. Touching only at ends does not count.
		/// </summary>
		public static bool LiegenAufeinander(CAusmittlungEdge pAusmittlungEdge, CAusmittlungEdge pNextAusmittlungEdge)
		{
			CVertex pVertex1 = pNextAusmittlungEdge.pEdge.Vertices[0];
			CVertex pVertex2 = pNextAusmittlungEdge.pEdge.Vertices[1];

			pAusmittlungEdge.pEdge.GetAbstand(pVertex1.x, pVertex1.y, out var d1, out var f1);
			pAusmittlungEdge.pEdge.GetAbstand(pVertex2.x, pVertex2.y, out var d2, out var f2);

			if (Math.Abs(d1) >= GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() || Math.Abs(d2) >= GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
			{
				return false;
			}

			if (f1 >= 0.01 && f1 <= 0.99)
			{
				return true;
			}

			if (f2 >= 0.01 && f2 <= 0.99)
			{
				return true;
			}

			if (f1 <= -0.01 && f2 >= 1.01)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reverses pEdge if its second vertex projects onto WieDiese at a smaller parameter than
		/// its first. Example: WieDiese (0,0)→(4,0) and pEdge (3,0)→(1,0) give f1 0.75 and f2 0.25,
		/// so pEdge becomes (1,0)→(3,0).
		/// </summary>
		public static void AnpassenGleicheRichtung(CEdge pEdge, CEdge WieDiese)
		{
			CVertex pVertex1 = pEdge.Vertices[0];
			CVertex pVertex2 = pEdge.Vertices[1];

			WieDiese.GetAbstand(pVertex1.x, pVertex1.y, out var d1, out var f1);
			WieDiese.GetAbstand(pVertex2.x, pVertex2.y, out var d2, out var f2);

			if (f2 < f1)
			{
				pEdge.Vertices[0] = pVertex2;
				pEdge.Vertices[1] = pVertex1;
			}
		}

		/// <summary>
		/// Splits two overlapping collinear edges into two segments. The four endpoints go into
		/// Liste with their parameters along pAusmittlungEdge (0 and 1 for its own ends, f1 and f2
		/// for the other's) and tag 0 or 1 for their source edge. The code reads Liste positions
		/// 0..3 as the order along the line: the edge whose point comes first takes positions 0 and
		/// 1, the other takes 2 and 3.
		/// </summary>
		public static void KantenAuftrennen(CAusmittlungEdge pAusmittlungEdge, CAusmittlungEdge pNextAusmittlungEdge)
		{
			CPunktListe Liste = new CPunktListe();

			CVertex pVertex1 = pAusmittlungEdge.pEdge.Vertices[0];
			CVertex pVertex2 = pAusmittlungEdge.pEdge.Vertices[1];

			CVertex pNextVertex1 = pNextAusmittlungEdge.pEdge.Vertices[0];
			CVertex pNextVertex2 = pNextAusmittlungEdge.pEdge.Vertices[1];

			// These edges are built on the original vertices before either contour edge is
			// rewritten, so AnpassenGleicheRichtung can still read the original directions.
			CEdge pNextEdge = new CEdge(pNextVertex1, pNextVertex2);
			CEdge pEdge = new CEdge(pVertex1, pVertex2);

			pAusmittlungEdge.pEdge.GetAbstand(pNextVertex1.x, pNextVertex1.y, out var d1, out var f1);
			pAusmittlungEdge.pEdge.GetAbstand(pNextVertex2.x, pNextVertex2.y, out var d2, out var f2);

			Liste.EinfuegenPunktliste(0, 0, pVertex1);
			Liste.EinfuegenPunktliste(1, 0, pVertex2);
			Liste.EinfuegenPunktliste(f1, 1, pNextVertex1);
			Liste.EinfuegenPunktliste(f2, 1, pNextVertex2);

			if (Liste.Idx[0] == 0)
			{
				pAusmittlungEdge.pEdge.Vertices[0] = Liste.Vertices[0];
				pAusmittlungEdge.pEdge.Vertices[1] = Liste.Vertices[1];

				pNextAusmittlungEdge.pEdge.Vertices[0] = Liste.Vertices[2];
				pNextAusmittlungEdge.pEdge.Vertices[1] = Liste.Vertices[3];

				// When the last point also comes from pAusmittlungEdge, the second segment lies
				// inside its span. The other edge is therefore re-initialised from
				// pAusmittlungEdge and turned to its direction.
				if (Liste.Idx[3] == 0)
				{
					pNextAusmittlungEdge.InitAusmittlungEdge(pAusmittlungEdge);
					AnpassenGleicheRichtung(pNextAusmittlungEdge.pEdge, pEdge);
				}
				else
				{
					AnpassenGleicheRichtung(pNextAusmittlungEdge.pEdge, pNextEdge);
				}
			}
			else
			{
				pNextAusmittlungEdge.pEdge.Vertices[0] = Liste.Vertices[0];
				pNextAusmittlungEdge.pEdge.Vertices[1] = Liste.Vertices[1];

				pAusmittlungEdge.pEdge.Vertices[0] = Liste.Vertices[2];
				pAusmittlungEdge.pEdge.Vertices[1] = Liste.Vertices[3];

				// Mirror case: the second segment lies in the other edge's span, so
				// pAusmittlungEdge is re-initialised from it.
				if (Liste.Idx[3] == 1)
				{
					pAusmittlungEdge.InitAusmittlungEdge(pNextAusmittlungEdge);
					AnpassenGleicheRichtung(pAusmittlungEdge.pEdge, pNextEdge);
				}
				else
				{
					AnpassenGleicheRichtung(pAusmittlungEdge.pEdge, pEdge);
				}
			}
		}

		/// <summary>
		/// Re-initialises every edge whose slope at BasisHoehe differs from its stored Winkel by
		/// more than 1e-3, so the next round uses the slope that applies above that height. Slopes
		/// are stored in degrees and converted here; 30° gives about 0.524.
		/// </summary>
		public static void DachknickeBehandeln(List<CAusmittlungEdge> AusmittlungEdges, double BasisHoehe)
		{
			foreach (var pAusmittlungEdge in AusmittlungEdges)
			{
				double neu = GetDachneigung(pAusmittlungEdge.pEdge, BasisHoehe) * Math.PI / 180;

				if (Math.Abs(neu - pAusmittlungEdge.Winkel) > 1e-3)
				{
					neu = GetDachneigung(pAusmittlungEdge.pEdge, BasisHoehe) * Math.PI / 180;
					pAusmittlungEdge.InitAusmittlungEdge(neu, BasisHoehe);
				}
			}
		}

		/// <summary>
		/// Drops edges shorter than the shared tolerance after joining their neighbours with
		/// EdgeVerbinden. The i-- keeps the element that moved into slot i from being skipped.
		/// </summary>
		public static void KurzeKantenZusammenfassen(List<CAusmittlungEdge> AusmittlungEdges)
		{
			for (int i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];
				pAusmittlungEdge.pEdge.GetLaenge();

				if (pAusmittlungEdge.pEdge.GetLaenge() < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
				{
					EdgeVerbinden(AusmittlungEdges, pAusmittlungEdge);
					AusmittlungEdges.RemoveAt(i);
					i--;
				}
			}
		}

		/// <summary>
		/// Repeatedly finds an edge whose successor runs within 1° of the same or the opposite
		/// direction, stretches the successor back to the edge's start and removes the edge. The
		/// scan restarts after every removal because indexes shift, and it ends after a pass with
		/// no merge.
		/// </summary>
		private static void BenachbarteKantenAufGeradeZusammenfassen(List<CAusmittlungEdge> AusmittlungEdges)
		{
			bool gefunden = true;

			while (gefunden)
			{
				gefunden = false;

				for (int i = 0; i < AusmittlungEdges.Count; i++)
				{
					var pAusmittlungEdge = AusmittlungEdges[i];
					CAusmittlungEdge Next = FindeNext(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.Vertices[1]);

					if (Next != null)
					{
						var Winkel = pAusmittlungEdge.pEdge.GetAngle(Next.pEdge) * 180 / Math.PI;

						if (Math.Abs(Winkel) < 1 || Math.Abs(Math.Abs(Winkel) - 180) < 1)
						{
							gefunden = true;
							Next.pEdge.Vertices[0] = pAusmittlungEdge.pEdge.Vertices[0];
							AusmittlungEdges.RemoveAt(i);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks every ordered pair, so each overlap is seen from both edges. KantenAuftrennen
		/// only rewrites vertices, so the list length stays the same.
		/// </summary>
		private static void AufeinanderliegendeKantenAufteilen(List<CAusmittlungEdge> AusmittlungEdges)
		{
			for (int i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];

				for (int j = 0; j < AusmittlungEdges.Count; j++)
				{
					if (i != j)
					{
						var pNextAusmittlungEdge = AusmittlungEdges[j];

						if (LiegenAufeinander(pAusmittlungEdge, pNextAusmittlungEdge))
						{
							KantenAuftrennen(pAusmittlungEdge, pNextAusmittlungEdge);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the edge of pPolygon that joins p1 and p2 in either direction, with endpoints
		/// matched within 0.001, or null if there is none.
		/// </summary>
		public static CEdge FindEdge(CPolygon pPolygon, CVertex p1, CVertex p2)
		{
			foreach (CEdge pEdge in pPolygon.Edges)
			{
				if (p1.IstGleich(pEdge.Vertices[0], 0.001) && p2.IstGleich(pEdge.Vertices[1], 0.001))
				{
					return pEdge;
				}

				if (p2.IstGleich(pEdge.Vertices[0], 0.001) && p1.IstGleich(pEdge.Vertices[1], 0.001))
				{
					return pEdge;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first edge of pPolygon that pEdge lies along in 3D. Both of pEdge's vertices
		/// must lie within the shared tolerance of that edge's line, and pEdge must overlap it: one
		/// vertex projects into −0.01..1.01, or the two vertices straddle both ends. Returns null
		/// otherwise.
		/// </summary>
		public static CEdge FindGemeinsameKante(CPolygon pPolygon, CEdge pEdge)
		{
			foreach (var pOtherEdge in pPolygon.Edges)
			{
				pOtherEdge.GetAbstand3D(pEdge.Vertices[0].x, pEdge.Vertices[0].y, pEdge.Vertices[0].z, out var r1, out var s1);
				pOtherEdge.GetAbstand3D(pEdge.Vertices[1].x, pEdge.Vertices[1].y, pEdge.Vertices[1].z, out var r2, out var s2);

				if (r1 < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && r2 < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
				{
					if ((s1 >= -0.01 && s1 <= 1.01) || (s2 >= -0.01 && s2 <= 1.01))
					{
						return pOtherEdge;
					}

					if (s1 < 0 && s2 > 1)
					{
						return pOtherEdge;
					}

					if (s2 < 0 && s1 > 1)
					{
						return pOtherEdge;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Splits pEdge where pVertex projects onto it, if that lies between 1 and 99 percent; the
		/// new piece is inserted right after the old one in the set, and next to it in every polygon
		/// that uses it, after or before it by the polygon's direction, so edge order stays a closed loop.
		/// </summary>
		public static void Aufspalten(CVertex pVertex, CEdge pEdge, CPolygonSet pPolygonSet)
		{
			CVertex p1 = pEdge.Vertices[0];
			CVertex p2 = pEdge.Vertices[1];

			// Only the projection parameter r decides; the distance d is not read.
			pEdge.GetAbstand3D(pVertex.x, pVertex.y, pVertex.z, out var d, out var r);

			if (r >= 0.01 && r <= 0.99)
			{
				var v = pEdge.GetPointOnEdge(r);
				pPolygonSet.Vertices.Add(v);

				pEdge.Vertices[1] = v;
				CEdge pNewEdge = new CEdge(v, p2);
				var pos = pPolygonSet.Edges.IndexOf(pEdge);
				pPolygonSet.Edges.Insert(pos + 1, pNewEdge);

				foreach (var pPolygon in pPolygonSet.Polygone)
				{
					pos = pPolygon.Edges.IndexOf(pEdge);

					if (pos >= 0)
					{
						CEdge pNext = pPolygon.Edges[(pos + 1) % pPolygon.Edges.Count];
						pPolygon.Edges.Insert(pNext.GehoertZuEdge(p2) ? pos + 1 : pos, pNewEdge);
					}
				}
			}
		}

		/// <summary>
		/// Finds the first pair, an old edge from pPolygon and an edge from pNewPolygon, whose
		/// endpoints match within the shared tolerance in either direction. Both outs are null when
		/// no pair is found.
		/// </summary>
		public static bool FindGemeinsameKante(CPolygon pPolygon, out CEdge pOldEdge, CPolygon pNewPolygon, out CEdge pEdge)
		{
			for (int i = 0; i < pPolygon.Edges.Count; i++)
			{
				pOldEdge = pPolygon.Edges[i];

				CVertex p1 = pOldEdge.Vertices[0];
				CVertex p2 = pOldEdge.Vertices[1];

				for (int j = 0; j < pNewPolygon.Edges.Count; j++)
				{
					pEdge = pNewPolygon.Edges[j];

					if (p1.IstGleich(pEdge.Vertices[0], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()) && p2.IstGleich(pEdge.Vertices[1], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
					{
						return true;
					}

					if (p2.IstGleich(pEdge.Vertices[0], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()) && p1.IstGleich(pEdge.Vertices[1], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
					{
						return true;
					}
				}
			}

			pEdge = pOldEdge = null;

			return false;
		}

		/// <summary>
		/// Merges pNewPolygon into pPolygon along a common edge. pPolygon's copy of that edge is
		/// replaced, at the same position, by new edges that follow pNewPolygon's outline from one
		/// end of the edge to the other. pEdge must belong to pNewPolygon; the splits it needs are
		/// recorded in TempPolygonSet.
		/// </summary>
		public static bool VerbindePolygone(CEdge pEdge, CPolygonSet pPolygonSet, CPolygon pPolygon, CPolygon pNewPolygon, CPolygonSet TempPolygonSet)
		{
			CEdge pNewEdge;

			pNewEdge = FindGemeinsameKante(pPolygon, pEdge);

			if (pNewEdge == null)
			{
				ASSERT(false);
				return false;
			}

			CVertex p1 = pNewEdge.Vertices[0];
			CVertex p2 = pNewEdge.Vertices[1];

			// Each edge is split at the other's endpoints. FindGemeinsameKante then looks for a
			// pair with identical ends; if the splits left none, the merge fails.
			Aufspalten(pNewEdge.Vertices[0], pEdge, TempPolygonSet);
			Aufspalten(pNewEdge.Vertices[1], pEdge, TempPolygonSet);
			Aufspalten(pEdge.Vertices[0], pNewEdge, pPolygonSet);
			Aufspalten(pEdge.Vertices[1], pNewEdge, pPolygonSet);

			if (!FindGemeinsameKante(pPolygon, out pNewEdge, pNewPolygon, out pEdge))
			{
				ASSERT(false);
				return false;
			}

			CVertex v1 = pNewEdge.Vertices[0];
			CVertex v2 = pNewEdge.Vertices[1];
			CVertex pStart, pEnde;

			// pStart and pEnde are the vertices of pNewPolygon that match v1 and v2 of pPolygon's
			// edge, whichever way the shared edge runs in pNewPolygon.
			if (v1.IstGleich(pEdge.Vertices[0], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()) && v2.IstGleich(pEdge.Vertices[1], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
			{
				pStart = pEdge.Vertices[0];
				pEnde = pEdge.Vertices[1];
			}
			else if (v2.IstGleich(pEdge.Vertices[0], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()) && v1.IstGleich(pEdge.Vertices[1], GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
			{
				pStart = pEdge.Vertices[1];
				pEnde = pEdge.Vertices[0];
			}
			else
			{
				ASSERT(false);
				return false;
			}

			List<CEdge> Edges = new List<CEdge>();

			// Walks pNewPolygon from pStart in one direction. If that vertex chain does not end at
			// pEnde, the other direction is tried; if both fail, the merge aborts.
			pNewPolygon.GetEdges(Edges, pStart, true);
			var pNewVertices = CPolygonZug.GetVertices(Edges);

			ASSERT(pStart == pNewVertices[0]);

			if (pNewVertices[pNewVertices.Count - 1] != pEnde)
			{
				pNewVertices.Clear();
				Edges.Clear();
				pNewPolygon.GetEdges(Edges, pStart, false);
				pNewVertices = CPolygonZug.GetVertices(Edges);
				ASSERT(pStart == pNewVertices[0]);

				if (pNewVertices[pNewVertices.Count - 1] != pEnde)
				{
					ASSERT(false);
					return false;
				}
			}

			int FirstPos = pPolygon.Edges.IndexOf(pNewEdge);

			if (FirstPos < 0)
			{
				ASSERT(false);
				return false;
			}

			// The shared edge leaves pPolygon. The replacement edges are inserted at FirstPos one
			// after another, so the outline order stays a closed loop.
			pPolygon.Edges.RemoveAt(FirstPos);


			// The chain starts at v1 and ends on v2, reusing pPolygon's own end vertices. The
			// inner points are new vertex objects added to pPolygonSet, so pNewPolygon's vertices
			// are not shared.
			CVertex pOldVertex = v1;

			for (int i = 1; i < pNewVertices.Count; i++)
			{
				CVertex pNewStartVertex = pNewVertices[i];

				CVertex pEndVertex;

				if (i == pNewVertices.Count - 1)
				{
					pEndVertex = v2;
				}
				else
				{
					pEndVertex = new CVertex();
					pEndVertex.CopyKoordinaten(pNewStartVertex);
					pPolygonSet.Vertices.Add(pEndVertex);
				}

				CEdge pEdge1 = new CEdge(pOldVertex, pEndVertex);
				pPolygonSet.Edges.Add(pEdge1);

				// Appends when FirstPos is past the end, as happens when the removed edge was the
				// last one.
				if (FirstPos >= pPolygon.Edges.Count)
				{
					pPolygon.Edges.Add(pEdge1);
				}
				else
				{
					pPolygon.Edges.Insert(FirstPos, pEdge1);
				}

				FirstPos++;

				pOldVertex = pEndVertex;
			}

			return true;
		}

		/// <summary>
		/// Removes set edges that no polygon uses, then vertices that no remaining edge uses. Edges
		/// go first so vertices freed by them are removed in the same call. Both loops run
		/// backwards so RemoveAt does not shift unvisited entries.
		/// </summary>
		public static void EntferneUnbenutzteEckenKanten(CPolygonSet pPolygonSet)
		{
			for (int i = pPolygonSet.Edges.Count - 1; i >= 0; i--)
			{
				bool gefunden = false;
				CEdge pEdge = pPolygonSet.Edges[i];

				for (int j = 0; j < pPolygonSet.Polygone.Count; j++)
				{
					if (pPolygonSet.Polygone[j].Edges.IndexOf(pEdge) >= 0)
					{
						gefunden = true;
						break;
					}
				}

				if (!gefunden)
				{
					pPolygonSet.Edges.RemoveAt(i);
				}
			}

			for (int i = pPolygonSet.Vertices.Count - 1; i >= 0; i--)
			{
				CVertex pVertex = pPolygonSet.Vertices[i];

				bool gefunden = false;

				for (int j = 0; j < pPolygonSet.Edges.Count; j++)
				{
					CEdge pEdge = pPolygonSet.Edges[j];

					if (pEdge.p1 == pVertex || pEdge.p2 == pVertex)
					{
						gefunden = true;
						break;
					}
				}

				if (!gefunden)
				{
					pPolygonSet.Vertices.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Counts as the same plane when the angle between the n vectors is within 0.1° of 0 or 180
		/// and the D values differ by less than the shared tolerance.
		/// </summary>
		public static bool GleicheEbene(CPlane pPlane1, CPlane pPlane2)
		{
			var angle = Math.Abs(pPlane1.n.GetAngle(pPlane2.n) * 180 / Math.PI);

			if (angle < 0.1 || Math.Abs(angle - 180) < 0.1)
			{
				if (Math.Abs(pPlane1.D - pPlane2.D) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Builds the strip face of one contour edge in a scratch set and merges it into pPolygon.
		/// The strip uses the edge's two vertices, its SchnittLinieP and pNextAusmittlungEdge's
		/// SchnittLinieP (DoAusmittlungEdges passes the predecessor). Returns false if pPolygon is
		/// not in pPolygonSet, no polygon was built, or the merge fails.
		/// </summary>
		public static bool VerbindePolygone(CPolygonSet pPolygonSet, CPolygon pPolygon, CAusmittlungEdge pAusmittlungEdge, CAusmittlungEdge pNextAusmittlungEdge)
		{
			CPolygonSet NewPolygonSet = new CPolygonSet();

			if (pPolygonSet.Polygone.IndexOf(pPolygon) < 0)
			{
				return false;
			}

			CVertex p1 = pAusmittlungEdge.pEdge.Vertices[0];
			CVertex p2 = pAusmittlungEdge.pEdge.Vertices[1];

			CPolygon pNewPolygon = BauePolygon(NewPolygonSet, p1, p2, pAusmittlungEdge.SchnittLinieP, pNextAusmittlungEdge.SchnittLinieP);

			if (pNewPolygon == null)
			{
				return false;
			}

			NewPolygonSet.Polygone.Add(pNewPolygon);

			// Locates the edge of the new polygon that matches the contour edge's vertices within
			// 0.001; this edge is the one the merge runs along.
			CEdge pNewEdge = FindEdge(pNewPolygon, pAusmittlungEdge.pEdge.Vertices[0], pAusmittlungEdge.pEdge.Vertices[1]);

			if (pNewEdge == null)
			{
				ASSERT(false);
				return false;
			}

			p1 = pNewEdge.Vertices[0];
			p2 = pNewEdge.Vertices[1];

			return VerbindePolygone(pNewEdge, pPolygonSet, pPolygon, pNewPolygon, NewPolygonSet);
		}

		/// <summary>
		/// Returns the first edge of pPolygon2 that lies along an edge of pPolygon1. All four
		/// endpoints must lie within the shared tolerance of the other edge's line in 3D, and
		/// either both edges span the same range within 0.01 or some endpoint projects strictly
		/// inside the other edge.
		/// </summary>
		public static CEdge FindGemeinsameKante(CPolygon pPolygon1, CPolygon pPolygon2)
		{
			for (int i = 0; i < pPolygon1.Edges.Count; i++)
			{
				CEdge pEdge1 = pPolygon1.Edges[i];
				CVertex v1 = pEdge1.Vertices[0];
				CVertex v2 = pEdge1.Vertices[1];

				for (int j = 0; j < pPolygon2.Edges.Count; j++)
				{
					CEdge pEdge2 = pPolygon2.Edges[j];
					CVertex v3 = pEdge2.Vertices[0];
					CVertex v4 = pEdge2.Vertices[1];

					pEdge1.GetAbstand3D(v3.x, v3.y, v3.z, out var d1, out var f1);
					pEdge1.GetAbstand3D(v4.x, v4.y, v4.z, out var d2, out var f2);
					pEdge2.GetAbstand3D(v1.x, v1.y, v1.z, out var d3, out var f3);
					pEdge2.GetAbstand3D(v2.x, v2.y, v2.z, out var d4, out var f4);

					if (Math.Abs(d1) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && Math.Abs(d2) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && Math.Abs(d3) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && Math.Abs(d4) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
					{
						if (f1 >= -0.01 && f1 <= 1.01 && f2 >= -0.01 && f2 <= 1.01 && f3 >= -0.01 && f3 <= 1.01 && f4 >= -0.01 && f4 <= 1.01)
						{
							return pEdge2;
						}

						if (f1 >= 0.01 && f1 <= 0.99)
						{
							return pEdge2;
						}

						if (f2 >= 0.01 && f2 <= 0.99)
						{
							return pEdge2;
						}

						if (f3 >= 0.01 && f3 <= 0.99)
						{
							return pEdge2;
						}

						if (f4 >= 0.01 && f4 <= 0.99)
						{
							return pEdge2;
						}
					}
				}
			}

			return null;
		}


		/// <summary>
		/// True when pOtherEdge lies on pEdge within 0.001 and both of its endpoints project into
		/// −0.001..1.001.
		/// </summary>
		public static bool EdgeBeinhaltetAndere(CEdge pEdge, CEdge pOtherEdge)
		{
			CVertex pV1 = pOtherEdge.Vertices[0];
			CVertex pV2 = pOtherEdge.Vertices[1];

			pEdge.GetAbstand3D(pV1.x, pV1.y, pV1.z, out var d1, out var f1);
			pEdge.GetAbstand3D(pV2.x, pV2.y, pV2.z, out var d2, out var f2);

			if (Math.Abs(d1) > 0.001 || Math.Abs(d2) > 0.001)
			{
				return false;
			}

			if (f1 >= -0.001 && f1 <= 1.001 && f2 >= -0.001 && f2 <= 1.001)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Merges every pair of polygons that have planes, share an edge and lie in the same plane.
		/// Polygone[i] is read by the index of PlaneArray, so both lists must have matching order.
		/// </summary>
		public static void VerbindeAllePolygone(CPolygonSet pPolygonSet, List<CPlane> PlaneArray)
		{
			for (int i = 0; i < PlaneArray.Count; i++)
			{
				CPlane pPlane1 = PlaneArray[i];

				if (pPlane1 != null)
				{
					CPolygon pPolygon1 = pPolygonSet.Polygone[i];

					for (int j = 0; j < PlaneArray.Count; j++)
					{
						if (i != j)
						{
							CPlane pPlane2 = PlaneArray[j];

							if (pPlane2 != null)
							{
								CPolygon pPolygon2 = pPolygonSet.Polygone[j];
								CEdge pEdge = FindGemeinsameKante(pPolygon1, pPolygon2);

								if (pEdge != null)
								{
									if (GleicheEbene(pPlane1, pPlane2))
									{
										// pPolygon2 has been absorbed by pPolygon1, so it and its
										// plane are removed. j-- revisits the emptied slot, and i
										// moves down when the removed entry lay before it.
										if (VerbindePolygone(pEdge, pPolygonSet, pPolygon1, pPolygon2, pPolygonSet))
										{
											pPolygonSet.Polygone.RemoveAt(j);
											PlaneArray.RemoveAt(j);

											if (j < i)
											{
												i--;
											}

											j--;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the parameter of v along v1→v2, measured by x, or by y when the x extent is 0.01
		/// or less; it is −1 when both extents are that small. Example: v1 (0,0), v2 (4,0) and v
		/// (1,5) give r 0.25.
		/// </summary>
		public static void GetR(CVertex v1, CVertex v2, CVector2D v, out double r)
		{
			if (Math.Abs(v2.x - v1.x) > 0.01)
			{
				r = (v.x - v1.x) / (v2.x - v1.x);
			}
			else if (Math.Abs(v2.y - v1.y) > 0.01)
			{
				r = (v.y - v1.y) / (v2.y - v1.y);
			}
			else
			{
				r = -1;
			}
		}

		/// <summary>
		/// True when p lies within tolerance of the line through v1, v2 or the line through v3, v4.
		/// Otherwise it is true when a ray from p in the direction v3 − v1 meets exactly one of the
		/// two lines at positive parameters along both ray and line. The ray test runs in 2D.
		/// </summary>
		public static bool PunktInHalbebene(CVertex p, CVertex v1, CVertex v2, CVertex v3, CVertex v4)
		{
			CVertex h1 = new CVertex();
			CVertex h2 = new CVertex();
			CVertex h3 = new CVertex();
			CVertex h4 = new CVertex();
			CVertex h5 = new CVertex();
			CEdge pEdge1 = new CEdge(v1, v2);
			CEdge pEdge2 = new CEdge(v3, v4);

			pEdge1.GetAbstand3D(p.x, p.y, p.z, out var d, out _);

			if (Math.Abs(d) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
			{
				return true;
			}

			pEdge2.GetAbstand3D(p.x, p.y, p.z, out d, out _);

			if (Math.Abs(d) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
			{
				return true;
			}

			// Sums the extent of both segments per axis. The axis with the smallest sum is
			// dropped: z when l2 is below both others, otherwise x when l < l1, else y. Example:
			// segments in the plane x = 2 give l = 0, so x is dropped and (z, y) is used.
			double l = Math.Abs(v1.x - v2.x) + Math.Abs(v3.x - v4.x);
			double l1 = Math.Abs(v1.y - v2.y) + Math.Abs(v3.y - v4.y);
			double l2 = Math.Abs(v1.z - v2.z) + Math.Abs(v3.z - v4.z);

			double min = Math.Min(l, l1);

			int koord = 0;

			if (l >= l1)
			{
				koord = 1;
			}

			if (l2 < min)
			{
				koord = 2;
			}

			switch (koord)
			{
				case 0:
					h1.x = p.z; h1.y = p.y;
					h2.x = v1.z; h2.y = v1.y;
					h3.x = v2.z; h3.y = v2.y;
					h4.x = v3.z; h4.y = v3.y;
					h5.x = v4.z; h5.y = v4.y;

					break;

				case 1:
					h1.x = p.x; h1.y = p.z;
					h2.x = v1.x; h2.y = v1.z;
					h3.x = v2.x; h3.y = v2.z;
					h4.x = v3.x; h4.y = v3.z;
					h5.x = v4.x; h5.y = v4.z;

					break;

				default:
					h1.x = p.x; h1.y = p.y;
					h2.x = v1.x; h2.y = v1.y;
					h3.x = v2.x; h3.y = v2.y;
					h4.x = v3.x; h4.y = v3.y;
					h5.x = v4.x; h5.y = v4.y;
					break;
			}

			double r, s;

			// pV = h1 + (h4 − h2) gives the ray from h1 the direction from the first segment's
			// start to the second segment's start.
			CVertex pV = new CVertex(h1.x + h4.x - h2.x, h1.y + h4.y - h2.y, 0);
			CEdge Edge1 = new CEdge(h2, h3);
			CEdge Edge2 = new CEdge(h4, h5);
			int Schnitte = 0;

			CVector2D Schnittpunkt = new CVector2D();

			if (Edge1.Schnittpunkt(h1.x, h1.y, pV.x, pV.y, Schnittpunkt, true))
			{
				// GetR measures the hit along the ray (r) and along the segment from its start
				// (s). Both must be positive, so hits behind p or before the segment's start are
				// ignored.
				GetR(h1, pV, Schnittpunkt, out r);
				GetR(h2, h3, Schnittpunkt, out s);

				if (r > 0 && s > 0)
				{
					Schnitte++;
				}
			}

			if (Edge2.Schnittpunkt(h1.x, h1.y, pV.x, pV.y, Schnittpunkt, true))
			{
				GetR(h1, pV, Schnittpunkt, out r);
				GetR(h4, h5, Schnittpunkt, out s);

				if (r > 0 && s > 0)
				{
					Schnitte++;
				}
			}

			return Schnitte == 1;
		}

		/// <summary>
		/// Repeatedly removes edges with an endpoint touched by fewer than two edges, until a pass
		/// removes none. Degrees are recounted only at the start of a pass, so dead ends created by
		/// removals are caught in the next pass. Example: A→B, B→C alone give Grad 1 at A and C, so
		/// both edges go in the first pass.
		/// </summary>
		public static void EntferneAusmittlungskantenOhneVerbindung(List<CAusmittlungEdge> NewAusmittlungEdges)
		{
			bool gefunden;

			do
			{
				gefunden = false;
				SetzeEckenGradnull(NewAusmittlungEdges);
				SetzeEckenGrad(NewAusmittlungEdges);

				for (int i = 0; i < NewAusmittlungEdges.Count; i++)
				{
					CAusmittlungEdge pAusmittlungEdge = NewAusmittlungEdges[i];

					CVertex pV1 = pAusmittlungEdge.pEdge.Vertices[0];
					CVertex pV2 = pAusmittlungEdge.pEdge.Vertices[1];

					if ((pV1.Grad < 2) || (pV2.Grad < 2))
					{
						NewAusmittlungEdges.RemoveAt(i);
						i--;
						gefunden = true;
					}
				}
			} while (gefunden);
		}

		/// <summary>
		/// Faces built from a sloped edge get solid hatch in STDCOLOR and the marker set by
		/// SetDachflaeche.
		/// </summary>
		public static void InitDachflaechenPolygon(CPolygon pPolygon)
		{
			pPolygon.Style = T_HatchStyle.SolidHatch;
			pPolygon._ForegroundColor = STDCOLOR;
			CEigenschaftenNamen.SetDachflaeche(pPolygon);
		}

		/// <summary>
		/// Raises the contour AusmittlungEdges from Hoehe to the next height where something
		/// changes, adds the strip faces for that band and recurses on the contour at the new
		/// height. Every edge needs a successor via FindeNext and a pPlane. Stufe counts the
		/// rounds, TraufHoehe is added to property heights, and false means a step could not be
		/// completed.
		/// </summary>
		public static bool DoAusmittlungEdges(List<CAusmittlungEdge> AusmittlungEdges, CPolygonSet pPolygonSet, List<CPlane> PlaneArray, ref double Hoehe, int Stufe, CPolygonSet pBasePolygonSet, double TraufHoehe)
		{
			double StartHoehe = 0, NiedrigsteHoehe;
			CAusmittlungEdge pNewAusmittlungEdge = null;
			CAusmittlungEdge pExtraAusmittlungEdge;
			double r, r1, r2, r3;
			int i;
			bool gefunden;
			bool IstGleich = false;
			CPolygon pNewPolygon = null;
			bool bVerbunden = false;
			CEdge pEdge;
			CVertex pVertex;
			List<CEdge> NewWaende = new List<CEdge>();
			List<CVertex> NewWaendeVertices = new List<CVertex>();
			bool KorrigiereListe = true;


			List<CAusmittlungEdge> NewAusmittlungArray = new List<CAusmittlungEdge>();

			StartHoehe = Hoehe;

			// Pads PlaneArray with nulls so PlaneArray[k] belongs to Polygone[k]; polygons that
			// already exist, such as the base outline, have no plane.
			while (PlaneArray.Count < pPolygonSet.Polygone.Count)
			{
				PlaneArray.Add(null);
			}

			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];
				pVertex = pAusmittlungEdge.pEdge.Vertices[1];
				CAusmittlungEdge pNext = FindeNext(AusmittlungEdges, pAusmittlungEdge, pVertex);

				ASSERT(pNext != null);

				if (pNext == null)
				{
					return false;
				}

				// The line where this edge's plane meets its successor's plane is the corner ray
				// at the edge's end vertex. SchnittLinieP is placed on that ray exactly one unit
				// of height above the vertex, whichever way p0 and p1 are ordered, because h
				// carries the sign. Example: direction (0.5, 0.5, 2) gives h = 0.5 and vertex +
				// (0.25, 0.25, 1).
				if (pAusmittlungEdge.pPlane.GetSchnittLinie(pNext.pPlane, out var p0, out var p1))
				{
					var h = 1 / (p1.z - p0.z);
					pAusmittlungEdge.SchnittLinieP.x = pVertex.x + h * (p1.x - p0.x);
					pAusmittlungEdge.SchnittLinieP.y = pVertex.y + h * (p1.y - p0.y);
					pAusmittlungEdge.SchnittLinieP.z = pVertex.z + h * (p1.z - p0.z);
				}
				else
				{
					ASSERT(false);
				}
			}


			// s starts at 999999 so the first hit found below replaces it.
			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];
				pAusmittlungEdge.SchnittExistiert = false;
				pAusmittlungEdge.s = 999999;
			}

			if (KorrigiereListe)
			{
				for (i = 0; i < AusmittlungEdges.Count; i++)
				{
					var pAusmittlungEdge = AusmittlungEdges[i];
					pAusmittlungEdge.pSchnittPlane = null;
					pAusmittlungEdge.NiedrigsterSchnittpunkt = false;
					pVertex = pAusmittlungEdge.pEdge.Vertices[1];
					// The ray segment runs from the end vertex to SchnittLinieP and its z rises by
					// exactly 1, so a piercing parameter r equals the height gained. Example: r =
					// 2.5 means the ray meets the other plane 2.5 above the vertex.
					CEdge Edge = new CEdge(pVertex, pAusmittlungEdge.SchnittLinieP);

					for (var j = 0; j < AusmittlungEdges.Count; j++)
					{
						if (i != j)
						{
							CAusmittlungEdge pOtherEdge = AusmittlungEdges[j];

							var pNewVertex = pOtherEdge.pPlane.GetDurchstosspunkt(Edge, out r);

							// Ignores hits at the vertex itself, at r of 0.001 or less, or beyond
							// a nearer hit, and counts only planes of edges that have a
							// predecessor. The nearest remaining hit sets pSchnittPlane,
							// SchnittExistiert and s.
							if (pNewVertex != null && !(pNewVertex.GetLaenge(pVertex) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
							{
								if (r > 0.001 && r < pAusmittlungEdge.s)
								{
									var pCmpVertex = pOtherEdge.pEdge.Vertices[0];
									var pOtherNext = FindeLast(AusmittlungEdges, pOtherEdge, pCmpVertex);

									if (pOtherNext != null)
									{
										pAusmittlungEdge.pSchnittPlane = pOtherEdge.pPlane;
										pAusmittlungEdge.SchnittExistiert = true;
										pAusmittlungEdge.s = r;
									}
								}
							}
						}
					}
				}

				for (i = 0; i < AusmittlungEdges.Count; i++)
				{
					var pAusmittlungEdge = AusmittlungEdges[i];

					// Turns the stored parameter into the hit point on the ray; an edge without a
					// hit takes SchnittLinieP as its Schnittpunkt.
					if (pAusmittlungEdge.SchnittExistiert)
					{
						var v = pAusmittlungEdge.SchnittLinieP.Minus(pAusmittlungEdge.pEdge.Vertices[1]);
						r = pAusmittlungEdge.s;
						pAusmittlungEdge.Schnittpunkt.x = pAusmittlungEdge.pEdge.Vertices[1].x + r * (v.x);
						pAusmittlungEdge.Schnittpunkt.y = pAusmittlungEdge.pEdge.Vertices[1].y + r * (v.y);
						pAusmittlungEdge.Schnittpunkt.z = pAusmittlungEdge.pEdge.Vertices[1].z + r * (v.z);
					}
					else
					{
						pAusmittlungEdge.Schnittpunkt = pAusmittlungEdge.SchnittLinieP;
					}
				}
			}
			else
			{
				// With KorrigiereListe false, this edge's ray is instead intersected with its
				// predecessor's ray through SchnittPunkt3D, and SchnittNiedriger records whether
				// that hit lies below the end vertex.
				for (i = 0; i < AusmittlungEdges.Count; i++)
				{
					var pAusmittlungEdge = AusmittlungEdges[i];

					CAusmittlungEdge pNext = FindeLast(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.Vertices[0]);

					ASSERT(pNext != null);

					if (pNext == null)
					{
						return false;
					}

					CVertex pVertex0 = pAusmittlungEdge.pEdge.Vertices[1];
					CVertex SchnittPunkt0 = pAusmittlungEdge.SchnittLinieP;

					CVertex pVertex1 = pNext.pEdge.Vertices[1];
					CVertex SchnittPunkt1 = pNext.SchnittLinieP;


					pAusmittlungEdge.SchnittExistiert = SchnittPunkt3D(pVertex0.x, pVertex0.y, pVertex0.z,
																		  SchnittPunkt0.x, SchnittPunkt0.y, SchnittPunkt0.z,

																		  pVertex1.x, pVertex1.y, pVertex1.z,
																		  SchnittPunkt1.x, SchnittPunkt1.y, SchnittPunkt1.z,

																		  out r, out r1);

					if (pAusmittlungEdge.SchnittExistiert)
					{
						pAusmittlungEdge.Schnittpunkt.x = pVertex0.x + r * (SchnittPunkt0.x - pVertex0.x);
						pAusmittlungEdge.Schnittpunkt.y = pVertex0.y + r * (SchnittPunkt0.y - pVertex0.y);
						pAusmittlungEdge.Schnittpunkt.z = pVertex0.z + r * (SchnittPunkt0.z - pVertex0.z);

						// z is taken from the predecessor's ray at parameter r1, replacing the
						// value from this edge's ray.
						pAusmittlungEdge.Schnittpunkt.z = pVertex1.z + r1 * (SchnittPunkt1.z - pVertex1.z);

						pAusmittlungEdge.SchnittNiedriger = (pAusmittlungEdge.Schnittpunkt.z - pVertex0.z < -1e-5);
						pAusmittlungEdge.AufSchnittHoehe = (Math.Abs(pAusmittlungEdge.Schnittpunkt.z - pVertex0.z) < -1e-5);
					}
					else
					{
						pAusmittlungEdge.Schnittpunkt = pAusmittlungEdge.SchnittLinieP;
					}
				}
			}

			// The candidate height starts as the lowest slope-change height above Hoehe, each
			// being a property height plus TraufHoehe. Example: TraufHoehe 3, property heights 0
			// and 2, Hoehe 3: 3 is not above 3 but 5 is, so NiedrigsteHoehe becomes 5.
			NiedrigsteHoehe = 999999;
			gefunden = false;

			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				CAusmittlungEdge pAusmittlungEdge = AusmittlungEdges[i];


				List<CDachneigungEigenschaft> Eigenschaften;

				Eigenschaften = CEigenschaftenNamen.GetDachneigungEigenschaften(pAusmittlungEdge.pEdge);

				for (int j = 0; j < Eigenschaften.Count; j++)
				{
					r = Eigenschaften[j].Hoehe;
					r += TraufHoehe;

					if (r > Hoehe)
					{
						if (r < NiedrigsteHoehe)
						{
							gefunden = true;
							NiedrigsteHoehe = r;
						}
					}
				}
			}

			pNewAusmittlungEdge = null;

			// A lower ray hit takes over from that candidate, and hits flagged SchnittNiedriger
			// are skipped. NiedrigsterSchnittpunkt ends up set only on the edge with the lowest
			// hit, because the previous holder is cleared each time.
			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];

				if (pAusmittlungEdge.SchnittExistiert && !pAusmittlungEdge.SchnittNiedriger)
				{
					if (pAusmittlungEdge.Schnittpunkt.z < NiedrigsteHoehe)
					{
						gefunden = true;
						NiedrigsteHoehe = pAusmittlungEdge.Schnittpunkt.z;
						pAusmittlungEdge.NiedrigsterSchnittpunkt = true;

						if (pNewAusmittlungEdge != null)
						{
							pNewAusmittlungEdge.NiedrigsterSchnittpunkt = false;
						}

						pNewAusmittlungEdge = pAusmittlungEdge;
					}
				}
			}

			// Neither a slope change nor a hit lies above the current height, so the contour
			// cannot rise.
			if (!gefunden)
			{
				ASSERT(false);
				return false;
			}


			IstGleich = false;

			// bisH is the height the contour is moved to below.
			double bisH = NiedrigsteHoehe;

			if (!KorrigiereListe)
			{
				// Bisects between StartHoehe (r2) and the candidate (r3). At each trial height the
				// corner points are placed on their rays and every pair of contour segments is
				// tested for crossings. A crossing lowers r3 to the midpoint; no crossing moves it
				// up toward bisH. The loop stops when r2 and r3 meet within 1e-13. A crossing at a
				// segment end sets IstGleich, which skips the placement below.
				int Vers = 0;

				gefunden = true;
				r2 = StartHoehe;
				r3 = NiedrigsteHoehe;

				while (gefunden)
				{
					NiedrigsteHoehe = r3;

					for (i = 0; i < AusmittlungEdges.Count; i++)
					{
						CAusmittlungEdge pAusmittlungEdge = AusmittlungEdges[i];
						var pV1 = pAusmittlungEdge.pEdge.Vertices[1];

						if (Math.Abs(pAusmittlungEdge.Schnittpunkt.z - pV1.z) < 1e-5)
						{
							ASSERT(false);
							return false;
						}

						r = (NiedrigsteHoehe - pV1.z) / (pAusmittlungEdge.Schnittpunkt.z - pV1.z);

						pAusmittlungEdge.SchnittLinieP.x = pV1.x + r * (pAusmittlungEdge.Schnittpunkt.x - pV1.x);
						pAusmittlungEdge.SchnittLinieP.y = pV1.y + r * (pAusmittlungEdge.Schnittpunkt.y - pV1.y);
						pAusmittlungEdge.SchnittLinieP.z = pV1.z + r * (pAusmittlungEdge.Schnittpunkt.z - pV1.z);
					}

					gefunden = false;

					for (i = 0; !gefunden && i < AusmittlungEdges.Count; i++)
					{
						var pAusmittlungEdge0 = AusmittlungEdges[i];

						var pLastAusmittlungEdge = FindeLast(AusmittlungEdges, pAusmittlungEdge0, pAusmittlungEdge0.pEdge.Vertices[0]);
						var v0 = pLastAusmittlungEdge.SchnittLinieP;
						var v1 = pAusmittlungEdge0.SchnittLinieP;
						var e0 = new CEdge(v0, v1);
						IstGleich = false;

						for (int j = i + 1; !gefunden && j < AusmittlungEdges.Count; j++)
						{
							var pAusmittlungEdge1 = AusmittlungEdges[j];
							var pLastAusmittlungEdge1 = FindeLast(AusmittlungEdges, pAusmittlungEdge1, pAusmittlungEdge1.pEdge.Vertices[0]);

							CVertex va0 = pLastAusmittlungEdge1.SchnittLinieP;
							CVertex va1 = pAusmittlungEdge1.SchnittLinieP;
							CEdge e1 = new CEdge(va0, va1);

							var pSchnitt = e1.Schnittpunkt(e0, false);

							if (pSchnitt != null)
							{
								if (pSchnitt.IstGleich(v0, 1e-5) || pSchnitt.IstGleich(v1, 1e-5) || pSchnitt.IstGleich(va0, 1e-5) || pSchnitt.IstGleich(va1, 1e-5))
								{
									IstGleich = true;
									continue;
								}

								gefunden = true;
							}
						}
					}

					if (gefunden)
					{
						bisH = r3;
						r3 = (r2 + (r3 - r2) / 2);
					}
					else if (!IstGleich && Vers > 0)
					{
						gefunden = true;
						r2 = r3;
						r3 = (r3 + (bisH - r3) / 2);
					}

					Vers++;
					ASSERT(Vers < 100);

					if (Math.Abs(r2 - r3) < 1e-13)
					{
						gefunden = false;
					}
				}
			}

			// Moves each ray point to height NiedrigsteHoehe with the parameter (H − z) /
			// (Schnittpunkt.z − z). Example: vertex z 3, Schnittpunkt z 5 and H 4 give r 0.5, the
			// midpoint. A hit level with its vertex would divide by zero, so the round fails there
			// instead.
			if (!IstGleich)
			{
				NiedrigsteHoehe = bisH;

				for (i = 0; i < AusmittlungEdges.Count; i++)
				{
					var pAusmittlungEdge = AusmittlungEdges[i];

					CVertex pV3 = pAusmittlungEdge.pEdge.Vertices[1];

					if (Math.Abs(pAusmittlungEdge.Schnittpunkt.z - pV3.z) < 1e-5)
					{
						ASSERT(false);
						return false;
					}

					r = (NiedrigsteHoehe - pV3.z) / (pAusmittlungEdge.Schnittpunkt.z - pV3.z);

					pAusmittlungEdge.SchnittLinieP.x = pV3.x + r * (pAusmittlungEdge.Schnittpunkt.x - pV3.x);
					pAusmittlungEdge.SchnittLinieP.y = pV3.y + r * (pAusmittlungEdge.Schnittpunkt.y - pV3.y);
					pAusmittlungEdge.SchnittLinieP.z = pV3.z + r * (pAusmittlungEdge.Schnittpunkt.z - pV3.z);
				}
			}

			// Emits the band between the old contour and the new height. Each edge not shorter
			// than the tolerance gets the strip from its two vertices up to its own ray point and
			// its predecessor's.
			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];

				if (!(pAusmittlungEdge.pEdge.GetLaenge() < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
				{
					CAusmittlungEdge pNextAusmittlungEdge = FindeLast(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.Vertices[0]);

					ASSERT(pNextAusmittlungEdge != null);

					if (pNextAusmittlungEdge == null)
					{
						return false;
					}

					bVerbunden = false;

					for (int j = 0; j < PlaneArray.Count; j++)
					{
						var pPlane = PlaneArray[j];
						var pPolygon = pPolygonSet.Polygone[j];
						if (pPlane != null)
						{
							// An existing face is reused when its plane's p1, p2 and p3 each lie
							// within tolerance of the edge plane's p1, p2 and p3; the strip is
							// then merged into that face.
							if (pPlane.p1.GetLaenge(pAusmittlungEdge.pPlane.p1) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
							{
								if (pPlane.p2.GetLaenge(pAusmittlungEdge.pPlane.p2) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
								{
									if (pPlane.p3.GetLaenge(pAusmittlungEdge.pPlane.p3) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
									{
										bVerbunden = VerbindePolygone(pPolygonSet, pPolygon, pAusmittlungEdge, pNextAusmittlungEdge);

										if (bVerbunden)
										{
											break;
										}
										else
										{
											// A failed merge is retried once and no separate face
											// is built afterwards, because bVerbunden stays
											// false only if both attempts fail.
											bVerbunden = VerbindePolygone(pPolygonSet, pPolygon, pAusmittlungEdge, pNextAusmittlungEdge);
											break;
										}
									}
								}
							}
						}
					}

					// Otherwise the strip becomes a new face, and a copy of the edge's plane is
					// appended so PlaneArray stays aligned with Polygone. Styling follows
					// IstDachflaeche at this round's starting Hoehe; other faces get no hatch and
					// white.
					if (!bVerbunden)
					{
						pNewPolygon = BauePolygon(pPolygonSet, pAusmittlungEdge.pEdge.Vertices[0], pAusmittlungEdge.pEdge.Vertices[1], pAusmittlungEdge.SchnittLinieP, pNextAusmittlungEdge.SchnittLinieP);

						pPolygonSet.Polygone.Add(pNewPolygon);
						PlaneArray.Add(new CPlane(pAusmittlungEdge.pPlane));

						if (IstDachflaeche(pAusmittlungEdge.pEdge, Hoehe))
						{
							InitDachflaechenPolygon(pNewPolygon);
						}
						else
						{
							pNewPolygon.Style = T_HatchStyle.None;
							pNewPolygon._ForegroundColor = Color.White;
						}
					}
				}
			}

			// Builds the contour at the new height: one edge from the predecessor's ray point to
			// this edge's ray point. Where the two points coincide the edge has shrunk away and
			// none is made.
			for (i = 0; i < AusmittlungEdges.Count; i++)
			{
				var pAusmittlungEdge = AusmittlungEdges[i];
				CAusmittlungEdge pLastAusmittlungEdge = FindeLast(AusmittlungEdges, pAusmittlungEdge, pAusmittlungEdge.pEdge.Vertices[0]);

				if (!pAusmittlungEdge.SchnittLinieP.IstGleich(pLastAusmittlungEdge.SchnittLinieP, GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
				{
					CVertex p1 = null;
					CVertex p2 = null;
					int j;

					// Ray points within tolerance reuse one vertex object from NewWaendeVertices.
					// Consecutive new edges therefore share vertices, and FindeNext and FindeLast,
					// which compare with ==, can chain them.
					for (j = 0; j < NewWaendeVertices.Count; j++)
					{
						p1 = NewWaendeVertices[j];

						if (pLastAusmittlungEdge.SchnittLinieP.IstGleich(p1, GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
						{
							break;
						}
					}

					if (j >= NewWaendeVertices.Count)
					{
						p1 = new CVertex(pLastAusmittlungEdge.SchnittLinieP);
						NewWaendeVertices.Add(p1);
					}

					for (j = 0; j < NewWaendeVertices.Count; j++)
					{
						p2 = NewWaendeVertices[j];

						if (pAusmittlungEdge.SchnittLinieP.IstGleich(p2, GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
						{
							break;
						}
					}

					if (j >= NewWaendeVertices.Count)
					{
						p2 = new CVertex(pAusmittlungEdge.SchnittLinieP);
						NewWaendeVertices.Add(p2);
					}

					pEdge = new CEdge(p1, p2);
					InitAusmittlungEdge(pEdge, pAusmittlungEdge);
					NewWaende.Add(pEdge);

					// The wrapper is built from the source contour edge and keeps its
					// OriginalNummer into the next round.
					pExtraAusmittlungEdge = new CAusmittlungEdge(pEdge, pAusmittlungEdge);
					pExtraAusmittlungEdge.OriginalNummer = pAusmittlungEdge.OriginalNummer;
					NewAusmittlungArray.Add(pExtraAusmittlungEdge);
				}
			}

			// Slopes that change at the new height take effect before the next round.
			DachknickeBehandeln(NewAusmittlungArray, NiedrigsteHoehe);

			// Tidies the new contour until a pass leaves the edge count unchanged. The pass joins
			// short edges, splits overlaps, drops dangling edges, splits at T junctions and joins
			// collinear neighbours. Short edges are joined again after every step that can create
			// them. The exit test compares counts only.
			for (; ; )
			{
				var l = NewAusmittlungArray.Count;

				KurzeKantenZusammenfassen(NewAusmittlungArray);

				AufeinanderliegendeKantenAufteilen(NewAusmittlungArray);
				KurzeKantenZusammenfassen(NewAusmittlungArray);
				EntferneAusmittlungskantenOhneVerbindung(NewAusmittlungArray);
				AusmittlungEdgesSchneiden(NewAusmittlungArray, NewWaende, NewWaendeVertices);
				KurzeKantenZusammenfassen(NewAusmittlungArray);
				EntferneAusmittlungskantenOhneVerbindung(NewAusmittlungArray);
				BenachbarteKantenAufGeradeZusammenfassen(NewAusmittlungArray);

				if (l == NewAusmittlungArray.Count)
				{
					break;
				}
			}

			// Recurses while a contour of more than one edge remains and this round actually rose.
			// Otherwise the sweep ends at NiedrigsteHoehe.
			if (NewAusmittlungArray.Count > 1 && Math.Abs(StartHoehe - NiedrigsteHoehe) > 1e-6)
			{
				return DoAusmittlungEdges(NewAusmittlungArray, pPolygonSet, PlaneArray, ref NiedrigsteHoehe, Stufe + 1, pBasePolygonSet, TraufHoehe);
			}

			Hoehe = NiedrigsteHoehe;

			EntferneUnbenutzteEckenKanten(pPolygonSet);

			return true;
		}


		/// <summary>
		/// True when the endpoints match within 1e-5 in either order.
		/// </summary>
		public static bool IstGleich(CEdge pEdge, CEdge pOtherEdge)
		{
			CVertex v1 = pEdge.Vertices[0];
			CVertex v2 = pEdge.Vertices[1];
			CVertex w1 = pOtherEdge.Vertices[0];
			CVertex w2 = pOtherEdge.Vertices[1];

			if (v1.IstGleich(w1, 1e-5) && v2.IstGleich(w2, 1e-5))
			{
				return true;
			}

			if (v2.IstGleich(w1, 1e-5) && v1.IstGleich(w2, 1e-5))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds each polygon of the set that holds pEdge itself, by reference. The break keeps one
		/// entry per polygon even if the edge appears twice in it.
		/// </summary>
		public static void SuchePolygone(CPolygonSet pPolygonSet, CEdge pEdge, List<CPolygon> Polygone)
		{
			foreach (var pPolygon in pPolygonSet.Polygone)
			{
				foreach (var pOtherEdge in pPolygon.Edges)
				{
					if (pOtherEdge == pEdge)
					{
						Polygone.Add(pPolygon);
						break;
					}
				}
			}
		}

		/// <summary>
		/// True when pEdge.IstGleich(…, false) holds for any edge of pPolygon.
		/// </summary>
		public static bool PolygonEnthaeltEdgeAlsKante(CPolygon pPolygon, CEdge pEdge)
		{
			foreach (CEdge pOtherEdge in pPolygon.Edges)
			{
				if (pEdge.IstGleich(pOtherEdge, false))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Tests only x and y of each endpoint with PointInObject at 0.001, so the polygon must lie
		/// in the XY plane for a meaningful result.
		/// </summary>
		public static bool PolygonEnthaeltAlleEdgeVertices(CPolygon pPolygon, CEdge pEdge)
		{
			foreach (CVertex pVertex in pEdge.Vertices)
			{
				if (!pPolygon.PointInObject(pVertex.x, pVertex.y, 0.001, null))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True when both endpoints of pEdge lie within 0.01 of pPolygon's plane and fall inside
		/// the polygon after rotation into the XY plane. The rotation works on copies in a scratch
		/// set, with the edge's vertices passed along so they turn with the polygon; the originals
		/// are not rotated. A PARALELL result tests the originals directly.
		/// </summary>
		public static bool PolygonEnthaeltEdgeInnenliegend(CPolygon pPolygon, CEdge pEdge)
		{
			CPlane Plane = new CPlane();

			if (!Plane.InitPlaneFromPolygon(pPolygon))
			{
				return false;
			}

			for (int i = 0; i < pEdge.Vertices.Length; i++)
			{
				var pVertex = pEdge.Vertices[i];

				if (Math.Abs(Plane.GetAbstand(pVertex)) >= 0.01)
				{
					return false;
				}
			}

			var Vertices = new List<CVertex>();

			var NewPolygonSet = new CPolygonSet();

			CPolygon pNewPolygon = pPolygon.CreateCopy(NewPolygonSet);
			CEdge pNewEdge = pEdge.CreateCopy(NewPolygonSet);

			Vertices.AddRange(pNewEdge.Vertices);

			T_DrehePolygon_Result Result = CDrehePolygon.DrehePolygonInXYEbene(pNewPolygon, Vertices, out var _);

			switch (Result)
			{
				case T_DrehePolygon_Result.OK:
					return PolygonEnthaeltAlleEdgeVertices(pNewPolygon, pNewEdge);

				case T_DrehePolygon_Result.NOPLANE:
					ASSERT(false);
					return false;

				case T_DrehePolygon_Result.PARALELL:
					return PolygonEnthaeltAlleEdgeVertices(pPolygon, pEdge);

				default:
					ASSERT(false);
					return false;
			}
		}

		public static void SuchePolygone_AlsKanteOderInnenliegend(List<CPolygon> SrcPolygone, CEdge pEdge, List<CPolygon> Polygone)
		{
			for (int i = 0; i < SrcPolygone.Count; i++)
			{
				var pPolygon = SrcPolygone[i];

				if (PolygonEnthaeltEdgeAlsKante(pPolygon, pEdge) || PolygonEnthaeltEdgeInnenliegend(pPolygon, pEdge))
				{
					Polygone.Add(pPolygon);
				}
			}
		}

		public static void SuchePolygone_AlsKanteOderInnenliegend(CPolygonSet pPolygonSet, CEdge pEdge, List<CPolygon> Polygone)
		{
			SuchePolygone_AlsKanteOderInnenliegend(pPolygonSet.Polygone, pEdge, Polygone);
		}

		/// <summary>
		/// Fills NewEdges with pPolygon's edges walked from p1, choosing the direction whose first
		/// edge ends at p2, so the list starts with pEdge's side. A result of fewer than three
		/// edges is returned as found. If neither direction fits, the ASSERT fires and NewEdges
		/// keeps the second walk. The first walk appends, so NewEdges should be empty on entry.
		/// </summary>
		public static void GetEdges(List<CEdge> NewEdges, CEdge pEdge, CPolygon pPolygon)
		{
			CVertex p1 = pEdge.Vertices[0];
			CVertex p2 = pEdge.Vertices[1];

			pPolygon.GetEdges(NewEdges, p1, true);

			if (NewEdges.Count < 3)
			{
				return;
			}

			if (NewEdges[0].Vertices[1] == p2)
			{
				return;
			}

			NewEdges.Clear();
			pPolygon.GetEdges(NewEdges, p1, false);

			if (NewEdges.Count < 3)
			{
				return;
			}

			if (NewEdges[0].Vertices[1] == p2)
			{
				return;
			}

			ASSERT(false);
		}

		/// <summary>
		/// Classifies the edge between two faces by the sign of (p.n × d.n) · (p2 − p1): −0.01 or
		/// less is convex, 0.01 or more is concave, anything between is flat. The signed areas of
		/// both edge loops decide which plane is p. Example: p.n (0,0,1) and d.n (1,0,0) give h
		/// (0,1,0); an edge from (0,0,0) to (0,2,0) gives 2, so concave.
		/// </summary>
		public static T_Edge_Typ TestEdgeConvexConcave(CEdge pEdge, CPolygon pPolygon1, CPlane pPlane1, CPolygon pPolygon2, CPlane pPlane2)
		{
			CVertex p1 = pEdge.Vertices[0];
			CVertex p2 = pEdge.Vertices[1];

			List<CEdge> Edges1 = new List<CEdge>();
			List<CEdge> Edges2 = new List<CEdge>();

			GetEdges(Edges1, pEdge, pPolygon1);
			GetEdges(Edges2, pEdge, pPolygon2);

			// A polygon that yields fewer than three edges from the shared edge gives EDGE_FLAT.
			if (Edges1.Count < 3 || Edges2.Count < 3)
			{
				return T_Edge_Typ.EDGE_FLAT;
			}

			CVertex v = new CVertex
			{
				x = p2.x - p1.x,
				y = p2.y - p1.y,
				z = p2.z - p1.z
			};

			var f1 = CPolygonZug.GetFlaecheHelper(Edges1, true);
			var f2 = CPolygonZug.GetFlaecheHelper(Edges2, true);

			CPlane p;
			CPlane d;

			if (f1 > 0 || (f1 < 0 && f2 < 0))
			{
				p = pPlane1;
				d = pPlane2;
			}
			else
			{
				p = pPlane2;
				d = pPlane1;
			}

			CVertex h = new CVertex();
			h.x = p.n.y * d.n.z - p.n.z * d.n.y;
			h.y = p.n.z * d.n.x - p.n.x * d.n.z;
			h.z = p.n.x * d.n.y - p.n.y * d.n.x;

			double angle = h.x * v.x + h.y * v.y + h.z * v.z;

			if (angle <= -0.01)
			{
				return T_Edge_Typ.EDGE_CONVEX;
			}

			if (angle >= 0.01)
			{
				return T_Edge_Typ.EDGE_CONCAVE;
			}

			return T_Edge_Typ.EDGE_FLAT;
		}

		/// <summary>
		/// Replaces all properties of pObject with the single property Name (value 0) and sets its
		/// colour.
		/// </summary>
		public static void SetEigenschaftBase(CBaseGrafikObject pObject, Color Clr, string Name)
		{
			pObject._ForegroundColor = Clr;
			pObject.ClearEigenschaften();
			pObject.SetEigenschaft(Name, 0);
		}

		/// <summary>
		/// Edges are also reset to line width 0 and solid dashes.
		/// </summary>
		public static void SetEigenschaft(CEdge pEdge, Color Clr, string Name)
		{
			pEdge.Liniendicke = 0;
			pEdge.m_LinienStyle = CDashLine.T_DashTyp.DL_SOLID;
			SetEigenschaftBase(pEdge, Clr, Name);
		}

		/// <summary>
		/// Faces get solid hatch and white.
		/// </summary>
		public static void SetEigenschaft(CPolygon pPolygon, string Name)
		{
			pPolygon.Style = T_HatchStyle.SolidHatch;
			SetEigenschaftBase(pPolygon, Color.White, Name);
		}

		/// <summary>
		/// Labels the edge "Traufe" when it is level within the shared tolerance, "Ortgang"
		/// otherwise.
		/// </summary>
		public static void SetzeTraufeOrtgang(CEdge pEdge)
		{
			CVertex v1 = pEdge.Vertices[0];
			CVertex v2 = pEdge.Vertices[1];

			if (Math.Abs(v1.z - v2.z) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
			{
				SetEigenschaft(pEdge, Color.FromRgb(0, 255, 255), "Traufe");
			}
			else
			{
				SetEigenschaft(pEdge, Color.FromRgb(64, 0, 0), "Ortgang");
			}

			pEdge.Liniendicke = 0;
		}

		public static void SetzeWandanschluss(CEdge pEdge)
		{
			SetEigenschaft(pEdge, Color.FromRgb(0, 0, 0), "Wandanschluss");
		}

		/// <summary>
		/// Sets "Mansardknick", while SetzeDachknickKehle sets "Dachknick". KlassifiziereKanten
		/// uses this one for concave and the other for convex level edges between a face above and
		/// a face below.
		/// </summary>
		public static void SetzeDachknickGrat(CEdge pEdge)
		{
			SetEigenschaft(pEdge, Color.FromRgb(128, 64, 0), "Mansardknick");
		}

		public static void SetzeDachknickKehle(CEdge pEdge)
		{
			SetEigenschaft(pEdge, Color.FromRgb(255, 128, 0), "Dachknick");
		}

		/// <summary>
		/// Uses the shared tolerance, the same test as SetzeTraufeOrtgang; EdgeIstHorizontal uses
		/// 1e-3 instead.
		/// </summary>
		public static bool KanteIstHorizontal(CEdge pEdge)
		{
			CVertex v1 = pEdge.Vertices[0];
			CVertex v2 = pEdge.Vertices[1];

			return Math.Abs(v1.z - v2.z) < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN();
		}

		/// <summary>
		/// Labels level edges "First" and sloped ones "Grat".
		/// </summary>
		public static void SetzeGratFirst(CEdge pEdge)
		{
			if (KanteIstHorizontal(pEdge))
			{
				SetEigenschaft(pEdge, Color.FromRgb(0, 0, 0), "First");
			}
			else
			{
				SetEigenschaft(pEdge, Color.FromRgb(200, 0, 0), "Grat");
			}
		}

		public static void SetzeKehle(CEdge pEdge)
		{
			SetEigenschaft(pEdge, Color.FromRgb(0, 255, 0), "Kehle");
		}

		/// <summary>
		/// Grey, no properties and width 0; used for edges that get no label.
		/// </summary>
		public static void SetzeOhne(CEdge pEdge)
		{
			pEdge._ForegroundColor = Color.FromRgb(128, 128, 128);
			pEdge.ClearEigenschaften();
			pEdge.Liniendicke = 0;
		}

		/// <summary>
		/// Repoints every edge of the set from pVertex1 to pVertex2.
		/// </summary>
		public static void Ersetze(CPolygonSet pPolygonSet, CVertex pVertex1, CVertex pVertex2)
		{
			for (int i = 0; i < pPolygonSet.Edges.Count; i++)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				for (int j = 0; j < pEdge.Vertices.Length; j++)
				{
					if (pEdge.Vertices[j] == pVertex1)
					{
						pEdge.Vertices[j] = pVertex2;
					}
				}
			}
		}

		/// <summary>
		/// Replaces pEdge1 by pEdge2 in every polygon; the set's Edges list still contains pEdge1.
		/// </summary>
		public static void Ersetze(CPolygonSet pPolygonSet, CEdge pEdge1, CEdge pEdge2)
		{
			for (int i = 0; i < pPolygonSet.Polygone.Count; i++)
			{
				CPolygon pPolygon = pPolygonSet.Polygone[i];

				for (int j = 0; j < pPolygon.Edges.Count; j++)
				{
					if (pPolygon.Edges[j] == pEdge1)
					{
						pPolygon.Edges[j] = pEdge2;
					}
				}
			}
		}

		/// <summary>
		/// Removes pEdge from every polygon, iterating backwards so repeated entries all go, and
		/// then from the set's edge list.
		/// </summary>
		public static void Entferne(CPolygonSet pPolygonSet, CEdge pEdge)
		{
			foreach (var pPolygon in pPolygonSet.Polygone)
			{
				for (int j = pPolygon.Edges.Count - 1; j >= 0; j--)
				{
					if (pPolygon.Edges[j] == pEdge)
					{
						pPolygon.Edges.RemoveAt(j);
					}
				}
			}

			int Pos = pPolygonSet.Edges.IndexOf(pEdge);

			if (Pos >= 0)
			{
				pPolygonSet.Edges.RemoveAt(Pos);
			}
		}

		/// <summary>
		/// Snaps vertices within the shared tolerance onto one object, then makes polygons use one
		/// object for edges with the same endpoints. Example: with A listed before B, A's pass
		/// moves A's edges to B and B's pass moves them all back to A, so both end on A. Leftover
		/// vertices and edges stay in the set until EntferneUnbenutzteEckenKanten runs.
		/// </summary>
		public static void ZusammenfassenKantenPunkte(CPolygonSet pPolygonSet)
		{
			foreach (var pVertex1 in pPolygonSet.Vertices)
			{
				foreach (var pVertex2 in pPolygonSet.Vertices)
				{
					if ((pVertex1 != pVertex2) && pVertex1.IstGleich(pVertex2, GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN()))
					{
						Ersetze(pPolygonSet, pVertex1, pVertex2);
					}
				}
			}

			// Edges count as duplicates here only when they share both endpoint objects. The same
			// back-and-forth leaves the polygons on the earlier edge.
			foreach (var pEdge1 in pPolygonSet.Edges)
			{
				CVertex p1 = pEdge1.Vertices[0];
				CVertex p2 = pEdge1.Vertices[1];

				foreach (var pEdge2 in pPolygonSet.Edges)
				{
					if (pEdge1 != pEdge2)
					{
						var pVertex1 = pEdge2.Vertices[0];
						var pVertex2 = pEdge2.Vertices[1];

						if ((p1 == pVertex1 && p2 == pVertex2) || (p2 == pVertex1 && p1 == pVertex2))
						{
							Ersetze(pPolygonSet, pEdge1, pEdge2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves every reference to pEdge's vertex at Nummer, in all edges of the set, to pVertex.
		/// </summary>
		public static void AendereEcken(CPolygonSet pPolygonSet, CEdge pEdge, int Nummer, CVertex pVertex)
		{
			CVertex pV = pEdge.Vertices[Nummer];

			foreach (var pEdge2 in pPolygonSet.Edges)
			{
				if (pEdge2.Vertices[0] == pV)
				{
					pEdge2.Vertices[0] = pVertex;
				}

				if (pEdge2.Vertices[1] == pV)
				{
					pEdge2.Vertices[1] = pVertex;
				}
			}
		}

		/// <summary>
		/// True only when every polygon contains both edges or neither, so each polygon sees the
		/// joined edge whole.
		/// </summary>
		public static bool KannKantenZusammenfassen(CEdge pEdge1, CEdge pEdge2, CPolygonSet pPolygonSet)
		{
			foreach (var pPolygon in pPolygonSet.Polygone)
			{
				bool enth1, enth2;

				enth1 = enth2 = false;

				foreach (var pEdge in pPolygon.Edges)
				{
					if (pEdge == pEdge1)
					{
						enth1 = true;
					}

					if (pEdge == pEdge2)
					{
						enth2 = true;
					}
				}

				if (enth1 != enth2)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Joins collinear edges that share exactly one endpoint object and belong to the same
		/// polygons. CPunktListe orders the four endpoints along pEdge1; the edge holding the first
		/// point is stretched to the last, and the other is removed everywhere. Example: p1 (0,0),
		/// p2 = q1 (1,0), q2 (3,0) give f1 1 and f2 3; with p1 first, pEdge1 becomes (0,0)→(3,0).
		/// </summary>
		public static void ZusammenfassenKanten(CPolygonSet pPolygonSet)
		{
			bool gefunden = true;

			while (gefunden)
			{
				gefunden = false;

				for (int i = pPolygonSet.Edges.Count - 1; !gefunden && i >= 0; i--)
				{
					CEdge pEdge1 = pPolygonSet.Edges[i];
					CVertex p1 = pEdge1.Vertices[0];
					CVertex p2 = pEdge1.Vertices[1];

					for (int j = pPolygonSet.Edges.Count - 1; !gefunden && j >= 0; j--)
					{
						CEdge pEdge2 = pPolygonSet.Edges[j];

						if (pEdge1 != pEdge2)
						{
							if (KannKantenZusammenfassen(pEdge1, pEdge2, pPolygonSet))
							{
								var q1 = pEdge2.Vertices[0];
								var q2 = pEdge2.Vertices[1];

								// Identical or reversed pairs are skipped here.
								if (p1 != q1 || p2 != q2)
								{
									if (p2 != q1 || p1 != q2)
									{
										if (p1 == q1 || p1 == q2 || p2 == q1 || p2 == q2)
										{
											pEdge1.GetAbstand3D(q1.x, q1.y, q1.z, out var d1, out var f1);
											pEdge1.GetAbstand3D(q2.x, q2.y, q2.z, out var d2, out var f2);

											if (d1 < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN() && d2 < GET_MINDISTANCE_AUSMITTLUNG_LINIEZUSAMMENFASSEN())
											{
												CPunktListe Liste = new CPunktListe();

												Liste.EinfuegenPunktliste(0, 0, p1);
												Liste.EinfuegenPunktliste(1, 0, p2);
												Liste.EinfuegenPunktliste(f1, 1, q1);
												Liste.EinfuegenPunktliste(f2, 1, q2);

												if (p1 == Liste.Vertices[0])
												{
													pEdge1.Vertices[1] = Liste.Vertices[3];
													Entferne(pPolygonSet, pEdge2);
												}
												else if (p2 == Liste.Vertices[0])
												{
													pEdge1.Vertices[0] = Liste.Vertices[3];
													Entferne(pPolygonSet, pEdge2);
												}
												else if (q1 == Liste.Vertices[0])
												{
													pEdge2.Vertices[1] = Liste.Vertices[3];
													Entferne(pPolygonSet, pEdge1);
												}
												else if (q2 == Liste.Vertices[0])
												{
													pEdge2.Vertices[0] = Liste.Vertices[3];
													Entferne(pPolygonSet, pEdge1);
												}
												else
												{
													ASSERT(false);
												}

												// The scan restarts after each join because Entferne
												// has changed the edge indexes.
												gefunden = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A null plane counts as true here but as false in IstSenkrecht; otherwise both test |n.z|
		/// &lt; 0.001.
		/// </summary>
		public static bool IstSenkrechtOderWaagerecht(CPlane pPlane)
		{
			if (pPlane == null)
			{
				return true;
			}

			if (Math.Abs(pPlane.n.z) < 0.001)
			{
				return true;
			}

			return false;
		}

		public static bool IstSenkrecht(CPlane pPlane)
		{
			if (pPlane == null)
			{
				return false;
			}

			if (Math.Abs(pPlane.n.z) < 0.001)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True when any vertex lies more than 0.005 above z.
		/// </summary>
		public static bool EinPunktHoeher(double z, CPolygon pPolygon)
		{
			foreach (var pEdge in pPolygon.Edges)
			{
				foreach (var pVertex in pEdge.Vertices)
				{
					if (pVertex.z - z > 0.005)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True when no vertex lies more than 0.005 below z.
		/// </summary>
		public static bool AllePunkteHoeher(double z, CPolygon pPolygon)
		{
			foreach (var pEdge in pPolygon.Edges)
			{
				foreach (var pVertex in pEdge.Vertices)
				{
					if (pVertex.z - z < -0.005)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// True when no vertex lies more than 0.005 above z.
		/// </summary>
		public static bool AllePunkteTiefer(double z, CPolygon pPolygon)
		{
			foreach (var pEdge in pPolygon.Edges)
			{
				foreach (var pVertex in pEdge.Vertices)
				{
					if (pVertex.z - z > 0.005)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Clears Result, then collects the edges that carry property Name.
		/// </summary>
		public static void GetEdges(List<CEdge> Edges, List<CEdge> Result, string Name)
		{
			Result.Clear();

			foreach (var pEdge in Edges)
			{
				if (pEdge.IstEigenschaft(Name))
				{
					Result.Add(pEdge);
				}
			}
		}

		public static void GetTraufen(List<CEdge> Edges, List<CEdge> Traufen)
		{
			GetEdges(Edges, Traufen, "Traufe");
		}

		public static void GetFirste(List<CEdge> Edges, List<CEdge> Firste)
		{
			GetEdges(Edges, Firste, "First");
		}

		/// <summary>
		/// True when a vertex of pOtherEdge lies at least 0.05 above pVertex.
		/// </summary>
		public static bool HabeHoeherenPunkt(CVertex pVertex, CEdge pOtherEdge)
		{
			foreach (var pOtherVertex in pOtherEdge.Vertices)
			{
				if (pOtherVertex.z - pVertex.z >= 0.05)
				{
					return true;
				}
			}

			return false;
		}

		public static bool HabeHoeherenPunkt(CEdge pEdge, CEdge pOtherEdge)
		{
			foreach (var pVertex in pEdge.Vertices)
			{
				if (HabeHoeherenPunkt(pVertex, pOtherEdge))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Compares pEdge with every other edge in the list; true when any has a point at least
		/// 0.05 above one of pEdge's points.
		/// </summary>
		public static bool HabeHoeherenPunkt(CEdge pEdge, List<CEdge> Edges)
		{
			foreach (var pOtherEdge in Edges)
			{
				if (pOtherEdge != pEdge)
				{
					if (HabeHoeherenPunkt(pEdge, pOtherEdge))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Snapshot of one polygon's "Traufe" edges. It is copied because GetTraufen clears and
		/// refills the shared list for each polygon.
		/// </summary>
		internal class CDoppelteTraufenInfo
		{
			internal CPolygon pPolygon;
			internal List<CEdge> Traufen = new List<CEdge>();

			internal CDoppelteTraufenInfo(CPolygon _pPolygon, List<CEdge> _Traufen)
			{
				pPolygon = _pPolygon;
				Traufen.AddRange(_Traufen);
			}
		}

		/// <summary>
		/// Handles faces other than the base that have no "First" edge but several "Traufe" edges.
		/// Those edges are split into a low group (some other "Traufe" has a point at least 0.05
		/// higher) and a high group. Both groups are relabelled only when both are present.
		/// </summary>
		public static void KorrigiereDoppelteTraufen(List<CPolygon> Polygone)
		{
			List<CEdge> Traufen = new List<CEdge>();
			List<CEdge> Firste = new List<CEdge>();
			List<CDoppelteTraufenInfo> DoppelteTraufenInfo = new List<CDoppelteTraufenInfo>();

			foreach (var pPolygon in Polygone)
			{
				if (!CEigenschaftenNamen.IstGrundflaeche(pPolygon))
				{
					GetTraufen(pPolygon.Edges, Traufen);
					GetFirste(pPolygon.Edges, Firste);

					if (Firste.Count <= 0)
					{
						if (Traufen.Count > 1)
						{
							DoppelteTraufenInfo.Add(new CDoppelteTraufenInfo(pPolygon, Traufen));
						}
					}
				}
			}

			foreach (var pDoppelteTraufenInfo in DoppelteTraufenInfo)
			{
				List<CEdge> HoheTraufe = new List<CEdge>();
				List<CEdge> NiedrigeTraufe = new List<CEdge>();

				foreach (var pTraufe in pDoppelteTraufenInfo.Traufen)
				{
					if (HabeHoeherenPunkt(pTraufe, pDoppelteTraufenInfo.Traufen))
					{
						NiedrigeTraufe.Add(pTraufe);
					}
					else
					{
						HoheTraufe.Add(pTraufe);
					}
				}

				if (HoheTraufe.Count > 0 && NiedrigeTraufe.Count > 0)
				{
					// The lower eaves are labelled "niedrige Traufe", the higher ones "hohe Traufe".
					foreach (var pTraufe in HoheTraufe)
					{
						pTraufe.ClearEigenschaften();
						pTraufe.SetEigenschaft("hohe Traufe", 0);
					}

					foreach (var pTraufe in NiedrigeTraufe)
					{
						pTraufe.ClearEigenschaften();
						pTraufe.SetEigenschaft("niedrige Traufe", 0);
					}
				}
			}
		}

		/// <summary>
		/// Labels every edge by the faces that meet there, reading each face's plane as
		/// PlaneArray[its index in Polygone], so the two lists must be aligned.
		/// </summary>
		public static void KlassifiziereKanten(CPolygonSet pPolygonSet, List<CPlane> PlaneArray)
		{
			// Kanten entfernen, wenn zu kurz!!
			double d = 0.05;

			// Edges shorter than 0.05 go to KanteVonPolygonenUndKreissegmentenEntfernen before any
			// labelling; the backward loop tolerates removal from Edges.
			for (int i = pPolygonSet.Edges.Count - 1; i >= 0; i--)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				if (pEdge.GetLaenge() < d)
				{
					pPolygonSet.KanteVonPolygonenUndKreissegmentenEntfernen(pEdge);
				}
			}

			for (int k = 0; k < pPolygonSet.Edges.Count; k++)
			{
				var pEdge = pPolygonSet.Edges[k];
				// Names follow the current index k, taken after the short edges are gone.
				pEdge.Name = CEdge.FormatNewName(k);

				List<CPolygon> Polygone = new List<CPolygon>();

				SuchePolygone_AlsKanteOderInnenliegend(pPolygonSet, pEdge, Polygone);

				// An edge seen by only one face gets no label.
				if (Polygone.Count == 1)
				{
					SetzeOhne(pEdge);
				}
				else if (Polygone.Count == 2)
				{
					CPolygon pPolygon1 = Polygone[0];
					CPolygon pPolygon2 = Polygone[1];
					int Nummer1 = pPolygonSet.Polygone.IndexOf(pPolygon1);
					int Nummer2 = pPolygonSet.Polygone.IndexOf(pPolygon2);
					CPlane p1 = PlaneArray[Nummer1];
					CPlane p2 = PlaneArray[Nummer2];

					// When both faces are vertical or have no plane, the edge gets no label.
					if (IstSenkrechtOderWaagerecht(p1) && IstSenkrechtOderWaagerecht(p2))
					{
						SetzeOhne(pEdge);
					}
					else
					{
						CVertex p3 = pEdge.Vertices[0];
						CVertex p4 = pEdge.Vertices[1];
						var hoehe = Math.Max(p3.z, p4.z);

						// A vertical face that rises more than 0.005 above the edge's higher end,
						// next to a sloped face, makes the edge a "Wandanschluss".
						if (IstSenkrecht(p1) && !IstSenkrechtOderWaagerecht(p2) && EinPunktHoeher(hoehe, pPolygon1))
						{
							SetzeWandanschluss(pEdge);
						}
						else if (IstSenkrecht(p2) && !IstSenkrechtOderWaagerecht(p1) && EinPunktHoeher(hoehe, pPolygon2))
						{
							SetzeWandanschluss(pEdge);
						}
						else if (IstSenkrechtOderWaagerecht(p1) || IstSenkrechtOderWaagerecht(p2))
						{
							SetzeTraufeOrtgang(pEdge);
						}
						else
						{
							T_Edge_Typ EdgeTyp = TestEdgeConvexConcave(pEdge, pPolygon1, p1, pPolygon2, p2);

							// A level edge between a face wholly above it and one wholly below
							// (within 0.005) is a fold. Concave gives "Mansardknick", convex gives
							// "Dachknick", and flat leaves the edge's properties as they were.
							if (KanteIstHorizontal(pEdge))
							{
								if ((AllePunkteHoeher(p3.z, pPolygon1) && AllePunkteTiefer(p3.z, pPolygon2)) ||
									 (AllePunkteHoeher(p3.z, pPolygon2) && AllePunkteTiefer(p3.z, pPolygon1)))
								{
									if (EdgeTyp == T_Edge_Typ.EDGE_CONCAVE)
									{
										SetzeDachknickGrat(pEdge);
										continue;
									}

									if (EdgeTyp == T_Edge_Typ.EDGE_CONVEX)
									{
										SetzeDachknickKehle(pEdge);
									}

									continue;
								}
							}

							// For other sloped pairs, concave gives "First" or "Grat", convex
							// gives "Kehle", and flat gives no label.
							if (EdgeTyp == T_Edge_Typ.EDGE_CONCAVE)
							{
								SetzeGratFirst(pEdge);
							}
							else if (EdgeTyp == T_Edge_Typ.EDGE_CONVEX)
							{
								SetzeKehle(pEdge);
							}
							else
							{
								SetzeOhne(pEdge);
							}
						}
					}
				}
				else
				{
					// For zero or three or more faces, Ank counts those that are vertical or
					// plane-less. With zero faces Ank and Count are both 0, so the edge gets no
					// label.
					var Ank = 0;

					foreach (var pPolygon in Polygone)
					{
						int Nummer3 = pPolygonSet.Polygone.IndexOf(pPolygon);

						if (IstSenkrechtOderWaagerecht(PlaneArray[Nummer3]))
						{
							Ank++;
						}
					}

					if (Ank == Polygone.Count)
					{
						SetzeOhne(pEdge);
					}
					else if (Ank == Polygone.Count - 1)
					{
						SetzeTraufeOrtgang(pEdge);
					}
					else
					{
						ASSERT(false);
					}
				}
			}

			// Runs last because it reads the "Traufe" and "First" labels set above.
			KorrigiereDoppelteTraufen(pPolygonSet.Polygone);
		}


		/// <summary>
		/// True when both endpoints of pEdge1 lie within 0.001 of their foot point on pEdge2, and
		/// always true for the same edge.
		/// </summary>
		public static bool LiegenAufGleicherGerade(CEdge pEdge1, CEdge pEdge2)
		{
			if (pEdge1 == pEdge2)
			{
				return true;
			}

			foreach (var pVertex in pEdge1.Vertices)
			{
				var pLot = pEdge2.GetFusspunkt(pVertex);

				if (Math.Abs(pLot.GetLaenge(pVertex)) >= 0.001)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Slope values of all slope properties of pEdge, in property order.
		/// </summary>
		public static void GetDachneigungen(CEdge pEdge, List<double> Dachneigungen)
		{
			Dachneigungen.Clear();

			foreach (var pNameDachneigungEigenschaft in CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge))
			{
				Dachneigungen.Add(pNameDachneigungEigenschaft.Neigung);
			}
		}

		/// <summary>
		/// Returns the plane of the contour edge that wraps exactly pEdge, or null.
		/// </summary>
		public static CPlane GetPlane(List<CAusmittlungEdge> AusmittlungEdges, CEdge pEdge)
		{
			foreach (var pAusmittlungEdge in AusmittlungEdges)
			{
				if (pAusmittlungEdge.pEdge == pEdge)
				{
					return pAusmittlungEdge.pPlane;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the distance of pEdge1's first endpoint from pEdge2's foot point, accepted only
		/// if the second endpoint's distance is within 0.01 of it. Example: pEdge2 on the x axis
		/// and pEdge1 (0,2)→(5,2) give 2 and true; (0,2)→(5,3) gives false. The same edge gives 0
		/// and true.
		/// </summary>
		public static bool GetParallelAbstand(out double ParallelAbstand, CEdge pEdge1, CEdge pEdge2)
		{
			ParallelAbstand = 0;

			if (pEdge1 == pEdge2)
			{
				return true;
			}

			for (int i = 0; i < pEdge1.Vertices.Length; i++)
			{
				CVertex pVertex = pEdge1.Vertices[i];
				var pLot = pEdge2.GetFusspunkt(pVertex);
				var l = pLot.GetLaenge(pVertex);

				if (i == 0)
				{
					ParallelAbstand = l;
				}
				else if (Math.Abs(l - ParallelAbstand) >= 0.01)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Parallel edges at distance 0.01 or more from the base line get "hohe Traufe", and the
		/// base line and edges on it get "niedrige Traufe". All other edges get "Ortgang".
		/// </summary>
		public static void SetzePultdachTraufeOrtgang(CPolygon pPolygon, CEdge pPultdachBasisLinie)
		{
			foreach (var pEdge in pPolygon.Edges)
			{
				if (GetParallelAbstand(out var d, pEdge, pPultdachBasisLinie))
				{
					if (Math.Abs(d) >= 0.01)
					{
						SetEigenschaft(pEdge, Color.FromRgb(0, 0, 0), "hohe Traufe");
					}
					else
					{
						SetEigenschaft(pEdge, Color.FromRgb(0, 0, 0), "niedrige Traufe");
					}
				}
				else
				{
					SetEigenschaft(pEdge, Color.FromRgb(0, 255, 255), "Ortgang");
				}
			}
		}

		/// <summary>
		/// For each edge with an end off z = 0, adds a four-edge polygon reaching down to z = 0. It
		/// shares the edge and its two vertices, but the bottom vertices are new objects, so
		/// neighbouring walls do not share bottom vertices.
		/// </summary>
		public static void ErzeugeWaendeFuerPultdach(CPolygon pNewPolygon, CEdge pPultdachBasisLinie, List<CPlane> PlaneArray, CPolygonSet pPolygonSet)
		{
			foreach (var pEdge in pNewPolygon.Edges)
			{
				CVertex p1 = pEdge.Vertices[0];
				CVertex p2 = pEdge.Vertices[1];

				if (Math.Abs(p1.z) > 0.001 || Math.Abs(p2.z) > 0.001)
				{
					CVertex v1 = new CVertex(p2.x, p2.y, 0);
					CVertex v2 = new CVertex(p1.x, p1.y, 0);

					pPolygonSet.Vertices.Add(v1);
					pPolygonSet.Vertices.Add(v2);

					CPolygon pPolygon = new CPolygon();
					pPolygonSet.Polygone.Add(pPolygon);

					CEdge pNewEdge1 = new CEdge(p2, v1);
					CEdge pNewEdge2 = new CEdge(v1, v2);
					CEdge pNewEdge3 = new CEdge(v2, p1);

					pPolygonSet.Edges.Add(pNewEdge1);
					pPolygonSet.Edges.Add(pNewEdge2);
					pPolygonSet.Edges.Add(pNewEdge3);

					pPolygon.Edges.Add(pEdge);
					pPolygon.Edges.Add(pNewEdge1);
					pPolygon.Edges.Add(pNewEdge2);
					pPolygon.Edges.Add(pNewEdge3);
					pPolygon.Style = T_HatchStyle.SolidHatch;
				}
			}
		}

		/// <summary>
		/// Slope at Hoehe − TraufHoehe, in radians; 45° gives about 0.785.
		/// </summary>
		public static double GetWinkel(CEdge pEdge, double Hoehe, double TraufHoehe)
		{
			return GetDachneigung(pEdge, Hoehe - TraufHoehe) * Math.PI / 180;
		}

		/// <summary>
		/// Sets up the sweep for one outline. It marks the outline "Grundfläche" and wraps each
		/// edge of the outline and of its subtraction polygons (GetAbzugsflaechen), giving each a
		/// distinct 1-based OriginalNummer. It then runs DoAusmittlungEdges and merges coplanar
		/// faces.
		/// </summary>
		public static bool Ausmittlung(CPolygon pPolygon, CPolygonSet pPolygonSet, CPolygonSet pBasePolygonSet, List<CPlane> PlaneArray)
		{
			List<CPolygon> Polygone = new List<CPolygon>();
			List<CAusmittlungEdge> AusmittlungEdges = new List<CAusmittlungEdge>();
			double r, Max;
			double Hoehe;
			double TraufHoehe = 0;

			SetEigenschaft(pPolygon, "Grundfläche");

			// Fläche
			r = pPolygon.GetFlaeche();

			bool Dachflaeche = r > 0;

			Dachflaeche = true;

			ASSERT(pPolygonSet.Polygone.IndexOf(pPolygon) >= 0);

			pPolygonSet.GetAbzugsflaechen(pPolygon, Polygone);

			foreach (var pEdge in pPolygon.Edges)
			{
				// GetWinkel runs while TraufHoehe is still 0, so every edge starts with its slope
				// at height 0.
				CAusmittlungEdge pExtraAusmittlungEdge = new CAusmittlungEdge(pEdge, GetWinkel(pEdge, 0, TraufHoehe), Dachflaeche);
				AusmittlungEdges.Add(pExtraAusmittlungEdge);
				pExtraAusmittlungEdge.OriginalNummer = AusmittlungEdges.Count;
			}

			foreach (var pPolygon2 in Polygone)
			{
				foreach (var pEdge in pPolygon2.Edges)
				{
					CAusmittlungEdge pExtraAusmittlungEdge = new CAusmittlungEdge(pEdge, GetWinkel(pEdge, 0, TraufHoehe), Dachflaeche);
					AusmittlungEdges.Add(pExtraAusmittlungEdge);
					pExtraAusmittlungEdge.OriginalNummer = AusmittlungEdges.Count;
				}
			}

			var p = AusmittlungEdges[0].pEdge.Vertices[0];
			Max = p.z;

			// The first vertex's z serves as both the base for property heights and the starting
			// height of the sweep.
			TraufHoehe = Max;

			Hoehe = Max;

			bool Res = DoAusmittlungEdges(AusmittlungEdges, pPolygonSet, PlaneArray, ref Hoehe, 0, pBasePolygonSet, TraufHoehe);

			VerbindeAllePolygone(pPolygonSet, PlaneArray);

			return Res;
		}

		/// <summary>
		/// Chains edges greedily into a closed loop, starting with Edges[Start]. Each step takes,
		/// among later unused edges, the one with an endpoint nearest the open end, and continues
		/// from that edge's other endpoint. Fails when the nearest endpoint is 0.01 or farther;
		/// succeeds when the open end returns within 0.01 of the start vertex.
		/// </summary>
		public static bool BauePolygon(CPolygon pPolygon, int Start, List<CEdge> Edges)
		{
			int i;
			double r;

			CEdge pEdge = Edges[Start];
			CVertex pVertex = pEdge.Vertices[0];
			CVertex pCmpVertex = pEdge.Vertices[1];

			pPolygon.Edges.Add(pEdge);

			CEdge pNearestEdge;
			CVertex pNewVertex;

			do
			{
				r = 99999;
				pNearestEdge = null;
				pNewVertex = null;

				for (i = Start + 1; i < Edges.Count; i++)
				{
					pEdge = Edges[i];

					if (pPolygon.Edges.IndexOf(pEdge) < 0)
					{
						for (int j = 0; j < pEdge.Vertices.Length; j++)
						{
							var l = pCmpVertex.GetLaenge(pEdge.Vertices[j]);

							if (l < r)
							{
								pNearestEdge = pEdge;
								pNewVertex = pEdge.Vertices[j];
								r = l;
							}
						}
					}
				}

				if (r >= 0.01)
				{
					return false;
				}

				pPolygon.Edges.Add(pNearestEdge);

				if (pNewVertex == pNearestEdge.Vertices[0])
				{
					pCmpVertex = pNearestEdge.Vertices[1];
				}
				else
				{
					pCmpVertex = pNearestEdge.Vertices[0];
				}
			} while (pCmpVertex.GetLaenge(pVertex) >= 0.01);

			return true;
		}

		/// <summary>
		/// Builds loops from all set edges; edges already placed in a loop are skipped as later
		/// starts. A failed loop is dropped and its edges stay available.
		/// </summary>
		public static void BauePolygone(CPolygonSet pPolygonSet)
		{
			List<CEdge> GebrauchteKanten = new List<CEdge>();

			for (int i = 0; i < pPolygonSet.Edges.Count; i++)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				if (GebrauchteKanten.IndexOf(pEdge) < 0)
				{
					var pPolygon = new CPolygon();

					if (BauePolygon(pPolygon, i, pPolygonSet.Edges))
					{
						pPolygonSet.Polygone.Add(pPolygon);
						GebrauchteKanten.AddRange(pPolygon.Edges);
					}
					else
					{
						ASSERT(false);
					}
				}
			}
		}



		/// <summary>
		/// Cuts every polygon of pOtherDach with pSchnittPlane. Pierce points of edges that cross
		/// or touch the plane (within 0.01) are ordered along the cut line and joined in
		/// consecutive pairs, 0–1 and 2–3; BauePolygone then chains the segments into loops. Each
		/// polygon must also be in pPolygonSet, whose index selects its plane; a null plane is
		/// replaced by XYEbene.
		/// </summary>
		public static void GetSchnittpolygone(CPlane pSchnittPlane, CPolygonSet pOtherDach, CPolygonSet pSchnittpolygone, CPolygonSet pPolygonSet, List<CPlane> PlaneArray)
		{
			foreach (CPolygon pPolygon in pOtherDach.Polygone)
			{
				int i = pPolygonSet.Polygone.IndexOf(pPolygon);

				CPlane pPlane = PlaneArray[i];

				if (pPlane == null)
				{
					pPlane = XYEbene;
				}

				if (pSchnittPlane.GetSchnittLinie(pPlane, out var p0, out var p1))
				{
					var pEdge = new CEdge(p0, p1);

					// i marks the first pierce point of this polygon in pSchnittpolygone.Vertices.
					i = pSchnittpolygone.Vertices.Count;

					foreach (CEdge pDachEdge in pPolygon.Edges)
					{
						var d1 = pSchnittPlane.GetAbstand(pDachEdge.Vertices[0]);
						var d2 = pSchnittPlane.GetAbstand(pDachEdge.Vertices[1]);

						if ((d1 <= 0.01 && d2 >= -0.01) || (d2 <= 0.01 && d1 >= -0.01))
						{
							var pNewVertex = pSchnittPlane.GetDurchstosspunkt(pDachEdge, out var _);
							pSchnittpolygone.Vertices.Add(pNewVertex);
						}
					}

					CPunktListe Liste = new CPunktListe();

					for (int j = i; j < pSchnittpolygone.Vertices.Count; j++)
					{
						var pVertex = pSchnittpolygone.Vertices[j];

						pEdge.GetAbstand3D(pVertex.x, pVertex.y, pVertex.z, out var _, out var f1);

						Liste.EinfuegenPunktliste(f1, 0, pVertex);
					}

					for (int j = 0; j + 1 < Liste.Vertices.Count; j += 2)
					{
						var pNewEdge = new CEdge(Liste.Vertices[j], Liste.Vertices[j + 1]);
						pSchnittpolygone.Edges.Add(pNewEdge);
					}
				}
			}

			BauePolygone(pSchnittpolygone);
		}

		/// <summary>
		/// Returns the axis with the smallest minimum difference between any two vertices (0 x, 1
		/// y, 2 z), which callers use as the axis to drop. A tie between x and y picks y; z wins
		/// only when strictly smaller. Example: (0,0,5), (1,2,5) and (3,1,5) give minima 1, 1 and
		/// 0, so the result is 2.
		/// </summary>
		public static int GetKoordinateZumIgnorieren(CPolygon pPolygon)
		{
			double r = 9999;
			double r1 = 9999;
			double r2 = 9999;
			int Art = 0;

			var Liste = pPolygon.GetVertices();

			for (int i = 0; i < Liste.Count; i++)
			{
				var pVertex1 = Liste[i];

				for (int j = i + 1; j < Liste.Count; j++)
				{
					var pVertex2 = Liste[j];

					var d1 = Math.Abs(pVertex1.x - pVertex2.x);

					if (d1 < r)
					{
						r = d1;
					}

					d1 = Math.Abs(pVertex1.y - pVertex2.y);

					if (d1 < r1)
					{
						r1 = d1;
					}

					d1 = Math.Abs(pVertex1.z - pVertex2.z);

					if (d1 < r2)
					{
						r2 = d1;
					}
				}
			}

			double d = 0;

			if (r < r1)
			{
				d = r;
				Art = 0;
			}
			else
			{
				d = r1;
				Art = 1;
			}

			if (r2 < d)
			{
				d = r2;
				Art = 2;
			}

			return Art;
		}

		/// <summary>
		/// Projects the chain to 2D by dropping one axis: 0 keeps (z, y), 1 keeps (x, z), otherwise
		/// (x, y). This is the mapping that BauePolygon reverses.
		/// </summary>
		public static CClipperPolygon MakeGPCPolygon(List<CEdge> Edges, int KoordinateIgnorieren)
		{
			List<CVertex> Vertices = CPolygonZug.GetVertices(Edges);
			List<CVector2D> Ecken = new List<CVector2D>();

			foreach (var pVertex in Vertices)
			{
				if (KoordinateIgnorieren == 0)
				{
					Ecken.Add(new CVector2D(pVertex.z, pVertex.y));
				}
				else if (KoordinateIgnorieren == 1)
				{
					Ecken.Add(new CVector2D(pVertex.x, pVertex.z));
				}
				else
				{
					Ecken.Add(new CVector2D(pVertex.x, pVertex.y));
				}
			}

			return new CClipperPolygon(Ecken, T_Create_HoleOption.NoChange);
		}

		/// <summary>
		/// Rebuilds a 3D polygon from the clipper result. Exactly one path may have |area| above
		/// 0.01; smaller paths are ignored, and more than one large path or none fails. The dropped
		/// coordinate is solved from A·x + B·y + C·z + D = 0. Example: axis 2 and plane z = 2 (A 0,
		/// B 0, C 1, D −2) give z = 2.
		/// </summary>
		public static bool BauePolygon(CPolygon pPolygon, CClipperPolygon pGPCPolygon, CPolygonSet pPolygonSet, int KoordinateIgnorieren, CPlane pPlane)
		{
			List<CVertex> Vertices = new List<CVertex>();

			int i;

			// Nur ein Contour darf existieren
			int Aussenhaut = -1;

			for (i = 0; i < pGPCPolygon.m_Paths.Count; i++)
			{
				if (Math.Abs(pGPCPolygon.GetFlaeche(pGPCPolygon.m_Paths[i])) > 0.01)
				{
					if (Aussenhaut >= 0)
					{
						return false;
					}
					Aussenhaut = i;
				}
			}

			if (Aussenhaut < 0)
			{
				return false;
			}

			for (i = 0; i < pGPCPolygon.m_Paths[Aussenhaut].Count; i++)
			{
				CVector2D pVector = CClipperPolygon.GetAsVector2D(pGPCPolygon.m_Paths[Aussenhaut][i]);

				CVertex pVertex = new CVertex();
				Vertices.Add(pVertex);

				if (KoordinateIgnorieren == 0)
				{
					pVertex.z = pVector.x;
					pVertex.y = pVector.y;
					pVertex.x = -(pPlane.B * pVertex.y + pPlane.C * pVertex.z + pPlane.D) / pPlane.A;
				}
				else if (KoordinateIgnorieren == 1)
				{
					pVertex.x = pVector.x;
					pVertex.z = pVector.y;
					pVertex.y = -(pPlane.A * pVertex.x + pPlane.C * pVertex.z + pPlane.D) / pPlane.B;
				}
				else
				{
					pVertex.x = pVector.x;
					pVertex.y = pVector.y;
					pVertex.z = -(pPlane.A * pVertex.x + pPlane.B * pVertex.y + pPlane.D) / pPlane.C;
				}
			}

			// The edges close the loop from the last vertex back to the first and go into both the
			// polygon and the set.
			for (i = 0; i < Vertices.Count; i++)
			{
				CVertex pFirst = Vertices[i];
				CVertex pSecond = Vertices[i + 1 < Vertices.Count ? i + 1 : 0];

				CEdge pEdge = new CEdge(pFirst, pSecond);

				pPolygon.Edges.Add(pEdge);
				pPolygonSet.Edges.Add(pEdge);
			}

			return true;
		}

		/// <summary>
		/// Splits pEdge at pVertex: the new part p1 to pVertex is inserted next to pEdge in each
		/// polygon, before or after it by the polygon's direction, keeping edge order.
		/// </summary>
		public static void AuftrennenEdge(CPolygonSet pPolygonSet, CEdge pEdge, CVertex pVertex)
		{
			CVertex p1 = pEdge.Vertices[0];
			CVertex p2 = pEdge.Vertices[1];

			CEdge pNewEdge = new CEdge(p1, pVertex);

			pEdge.Vertices[0] = pVertex;
			pPolygonSet.Edges.Add(pNewEdge);
			// The name index is the edge count after adding; for example, the 11th edge gets
			// FormatNewName(11).
			pNewEdge.Name = CEdge.FormatNewName(pPolygonSet.Edges.Count);

			for (int i = 0; i < pPolygonSet.Polygone.Count; i++)
			{
				CPolygon pPolygon = pPolygonSet.Polygone[i];

				int Pos = pPolygon.Edges.IndexOf(pEdge);

				if (Pos >= 0)
				{
					CEdge pNext = pPolygon.Edges[(Pos + 1) % pPolygon.Edges.Count];
					pPolygon.Edges.Insert(pNext.GehoertZuEdge(p1) ? Pos + 1 : Pos, pNewEdge);
				}
			}
		}

		/// <summary>
		/// Splits the first edge found that has another edge's vertex within 1e-3 of it, at least
		/// 1e-3 from both of its ends, and returns true after that one split because the lists have
		/// changed. f converts the distance to a parameter: for length 2, f = 0.0005 and the split
		/// range is 0.0005..0.9995.
		/// </summary>
		public static bool BehandleUeberlagerteKanten_H(CPolygonSet pPolygonSet)
		{
			double d = 1e-3;

			for (int i = 0; i < pPolygonSet.Edges.Count; i++)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				for (int j = 0; j < pPolygonSet.Edges.Count; j++)
				{
					if (i != j)
					{
						CEdge pOtherEdge = pPolygonSet.Edges[j];

						for (int k = 0; k < pOtherEdge.Vertices.Length; k++)
						{
							var pVertex = pOtherEdge.Vertices[k];

							pEdge.GetAbstand3D(pVertex.x, pVertex.y, pVertex.z, out var r, out var s);

							if (r > d)
							{
								continue;
							}

							var f = d / pEdge.GetLaenge();

							if (!(s < f) && !(s > (1 - f)))
							{
								AuftrennenEdge(pPolygonSet, pEdge, pVertex);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Repeats until no edge has another edge's vertex on its inside.
		/// </summary>
		public static void BehandleUeberlagerteKanten(CPolygonSet pPolygonSet)
		{
			while (BehandleUeberlagerteKanten_H(pPolygonSet))
			{
			}
		}

		/// <summary>
		/// Replaces the first occurrence of pEdge in each polygon.
		/// </summary>
		public static void ErsetzeKanteInPolygonen(CPolygonSet pPolygonSet, CEdge pEdge, CEdge pErsetzeMit)
		{
			foreach (CPolygon pPolygon in pPolygonSet.Polygone)
			{
				int Pos = pPolygon.Edges.IndexOf(pEdge);

				if (Pos >= 0)
				{
					pPolygon.Edges[Pos] = pErsetzeMit;
				}
			}
		}

		/// <summary>
		/// For every pair of edges whose endpoints match within 1e-3 in either order, the later
		/// edge is replaced by the earlier one in all polygons and removed from the set. j runs
		/// backwards so removals skip nothing.
		/// </summary>
		public static void EntferneDoppelteKanten(CPolygonSet pPolygonSet)
		{
			double d = 1e-3;

			for (int i = 0; i < pPolygonSet.Edges.Count; i++)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				CVertex pVertex1 = pEdge.Vertices[0];
				CVertex pVertex2 = pEdge.Vertices[1];

				for (int j = pPolygonSet.Edges.Count - 1; j > i; j--)
				{
					CEdge pOtherEdge = pPolygonSet.Edges[j];

					CVertex pVertex3 = pOtherEdge.Vertices[0];
					CVertex pVertex4 = pOtherEdge.Vertices[1];

					if ((pVertex1.GetLaenge(pVertex3) < d && pVertex2.GetLaenge(pVertex4) < d) || (pVertex1.GetLaenge(pVertex4) < d && pVertex2.GetLaenge(pVertex3) < d))
					{
						ErsetzeKanteInPolygonen(pPolygonSet, pOtherEdge, pEdge);
						pPolygonSet.Edges.RemoveAt(j);
					}
				}
			}
		}

		/// <summary>
		/// Turns every negative slope (read at height 0) into its positive value, replacing the
		/// edge's slope properties with that single one. It reports whether anything changed so the
		/// caller can mirror the result afterwards.
		/// </summary>
		public static bool BehandleTrogdach_PreAusmittlung(List<CPolygon> Polygone)
		{
			CPolygon pPolygon;
			CEdge pEdge;
			int i, j;
			double d;
			bool Veraendert = false;

			for (i = 0; i < Polygone.Count; i++)
			{
				pPolygon = Polygone[i];

				for (j = 0; j < pPolygon.Edges.Count; j++)
				{
					pEdge = pPolygon.Edges[j];

					d = GetDachneigung(pEdge, 0);

					if (d < 0)
					{
						Veraendert = true;
						SetDachneigung(pEdge, -d);
					}
				}
			}

			return Veraendert;
		}

		/// <summary>
		/// Returns the height of the "Traufe" edges found by IstTraufe. Every one must be level and
		/// lie within 0.01 of the first one's height; returns false if there are none or they
		/// differ.
		/// </summary>
		public static bool GetTraufhoehe(List<CEdge> Edges, out double Traufhoehe)
		{
			List<CEdge> pTraufen = new List<CEdge>();

			Traufhoehe = 0;

			foreach (CEdge pEdge in Edges)
			{
				if (CEigenschaftenNamen.IstTraufe(pEdge))
				{
					pTraufen.Add(pEdge);
				}
			}

			if (pTraufen.Count == 0)
			{
				return false;
			}

			for (int i = 0; i < pTraufen.Count; i++)
			{
				CEdge pTraufe = pTraufen[i];
				CVertex pVertex = pTraufe.Vertices[0];

				if (Math.Abs(pTraufe.Vertices[1].z - pVertex.z) >= 0.01)
				{
					return false;
				}

				if (i == 0)
				{
					Traufhoehe = pVertex.z;
				}
				else if (Math.Abs(Traufhoehe - pVertex.z) >= 0.01)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Reverses BehandleTrogdach_PreAusmittlung: restores negative slopes on "Traufe" edges and
		/// mirrors every vertex about the eaves height T, so z′ = 2T − z. Example: T 3 and a top
		/// point at 5 give 1.
		/// </summary>
		public static void BehandleTrogdach_PostAusmittlung(CPolygonSet pPolygonSet)
		{
			if (!GetTraufhoehe(pPolygonSet.Edges, out var Traufhoehe))
			{
				ASSERT(false);
				return;
			}

			for (int i = 0; i < pPolygonSet.Edges.Count; i++)
			{
				CEdge pEdge = pPolygonSet.Edges[i];

				if (CEigenschaftenNamen.IstTraufe(pEdge))
				{
					var d = GetDachneigung(pEdge, 0);
					if (d > 0)
					{
						SetDachneigung(pEdge, -d);
					}
				}
			}

			for (int i = 0; i < pPolygonSet.Vertices.Count; i++)
			{
				CVertex pVertex = pPolygonSet.Vertices[i];

				pVertex.z = Traufhoehe - (pVertex.z - Traufhoehe);
			}
		}

		/// <summary>
		/// Union of all polygon vertices without duplicates, via AddIfNotExist.
		/// </summary>
		public static void GetAlleVertices(List<CPolygon> Polygone, List<CVertex> Vertices)
		{
			for (int i = 0; i < Polygone.Count; i++)
			{
				var pPolygon = Polygone[i];

				var VerticesHelper = pPolygon.GetVertices();

				for (int j = 0; j < VerticesHelper.Count; j++)
				{
					ObbeNex.Base.CListHelper.AddIfNotExist(Vertices, VerticesHelper[j]);
				}
			}
		}

		/// <summary>
		/// Runs the sweep for the single polygon in Polygone (asserted), then tidies the shared set
		/// and labels the edges. The tidy steps run in order: merge close points and duplicate
		/// edges, drop unused items, join collinear edges, split at foreign vertices, drop
		/// duplicates, and drop unused items again.
		/// </summary>
		public static bool Ausmittlung(List<CPolygon> Polygone, CPolygonSet pPolygonSet, CPolygonSet pBasePolygonSet, CPolygonSet pBisherigesAusmittlungPolygonSet)
		{
			List<CPlane> PlaneArray = new List<CPlane>();
			List<CPolygonSet> NewPolygonSets = new List<CPolygonSet>();

			ASSERT(Polygone.Count == 1);

			bool bDachtrog = BehandleTrogdach_PreAusmittlung(Polygone);

			for (int l = 0; l < Polygone.Count; l++)
			{
				CPolygon pPolygon = Polygone[l];

				// Faces added by this run start at ErsterNeuerIndex.
				var ErsterNeuerIndex = pPolygonSet.Polygone.Count;

				if (!Ausmittlung(pPolygon, pPolygonSet, pBasePolygonSet, PlaneArray))
				{
					return false;
				}

				var NewPolygonSet1 = new CPolygonSet();
				NewPolygonSets.Add(NewPolygonSet1);

				NewPolygonSet1.Polygone.Add(pPolygon);

				for (int j = ErsterNeuerIndex; j < pPolygonSet.Polygone.Count; j++)
				{
					var pNewPolygon = pPolygonSet.Polygone[j];
					NewPolygonSet1.Polygone.Add(pNewPolygon);
				}
			}

			ZusammenfassenKantenPunkte(pPolygonSet);
			EntferneUnbenutzteEckenKanten(pPolygonSet);
			ZusammenfassenKanten(pPolygonSet);
			BehandleUeberlagerteKanten(pPolygonSet);
			EntferneDoppelteKanten(pPolygonSet);
			EntferneUnbenutzteEckenKanten(pPolygonSet);

			// Runs backwards so RemoveAt keeps PlaneArray and Polygone aligned. A polygon is named
			// before the size check, so a removed one can leave a gap in the numbering.
			for (var l = pPolygonSet.Polygone.Count - 1; l >= 0; l--)
			{
				var pPolygon = pPolygonSet.Polygone[l];

				if (!pPolygon.IstEigenschaft("Grundfläche"))
				{
					int Pos = 0;

					if (pBisherigesAusmittlungPolygonSet != null)
					{
						// Face numbers continue after the faces already in the previous set.
						Pos = pBisherigesAusmittlungPolygonSet.Polygone.Count;
					}

					pPolygon.Name = string.Format("Fläche {0}", l + Pos);
				}

				if (pPolygon.Edges.Count < 3)
				{
					pPolygonSet.Polygone.RemoveAt(l);
					PlaneArray.RemoveAt(l);
				}
			}

			for (var l = 0; l < pPolygonSet.Edges.Count; l++)
			{
				int Pos = 0;

				if (pBisherigesAusmittlungPolygonSet != null)
				{
					Pos = pBisherigesAusmittlungPolygonSet.Edges.Count;
				}

				pPolygonSet.Edges[l].Name = string.Format("Linie {0}", l);
			}

			for (var l = 0; l < pPolygonSet.Vertices.Count; l++)
			{
				int Pos = 0;

				if (pBisherigesAusmittlungPolygonSet != null)
				{
					Pos = pBisherigesAusmittlungPolygonSet.Vertices.Count;
				}

				pPolygonSet.Vertices[l].Name = string.Format("Punkt {0}", l);
			}

			// Classification indexes PlaneArray by polygon index, so both lists must still match
			// here.
			ASSERT(PlaneArray.Count == pPolygonSet.Polygone.Count);

			KlassifiziereKanten(pPolygonSet, PlaneArray);

			// Heights are mirrored back only after classification, so labels are computed on the
			// positive-slope geometry.
			if (bDachtrog)
			{
				BehandleTrogdach_PostAusmittlung(pPolygonSet);
			}

			return true;
		}

		/// <summary>
		/// Returns the slope in degrees of the last property whose height is at or below
		/// BasisHoehe, or 0 when none applies. Example: properties (30, 0) and (60, 2.5) give 30 at
		/// height 1 and 60 at height 3.
		/// </summary>
		public static double GetDachneigung(CEdge pEdge, double BasisHoehe)
		{
			List<CDachneigungEigenschaft> Eigenschaften;

			Eigenschaften = CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge);

			double Neigung = 0;

			foreach (var pNameDachneigungEigenschaft in Eigenschaften)
			{
				if (BasisHoehe >= pNameDachneigungEigenschaft.Hoehe)
				{
					Neigung = pNameDachneigungEigenschaft.Neigung;
				}
			}

			return Neigung;
		}

		/// <summary>
		/// The four predicates that follow each test one slope property: a roof needs a slope other
		/// than 90 and the flag set, a wall needs 90 and the flag clear, with a height of either 0
		/// or above 0.
		/// </summary>
		public static bool IstDachFlaeche_HoeheNicht0(double Neigung, double Hoehe, bool IstDachFlaeche)
		{
			return Neigung != 90 && IstDachFlaeche && Hoehe > 0;
		}

		public static bool IstDachFlaeche_Hoehe0(double Neigung, double Hoehe, bool IstDachFlaeche)
		{
			return Neigung != 90 && IstDachFlaeche && Hoehe == 0;
		}

		public static bool IstWandFlaeche_HoeheNicht0(double Neigung, double Hoehe, bool IstDachFlaeche)
		{
			return Neigung == 90 && !IstDachFlaeche && Hoehe > 0;
		}

		public static bool IstWandFlaeche_Hoehe0(double Neigung, double Hoehe, bool IstDachFlaeche)
		{
			return Neigung == 90 && !IstDachFlaeche && Hoehe == 0;
		}

		/// <summary>
		/// Matches the two-property pattern that SetWalmflaeche writes: a wall at height 0, then a
		/// slope at a positive height. Returns that slope and height.
		/// </summary>
		public static bool GetWalmflaeche(CEdge pEdge, out double Neigung, out double Hoehe)
		{
			List<CDachneigungEigenschaft> Eigenschaften = CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge);

			Neigung = Hoehe = 0;

			if (Eigenschaften.Count != 2)
			{
				return false;
			}

			var p1 = Eigenschaften[0];
			var p2 = Eigenschaften[1];

			//p1 ist Wand 0, p2 ist Dach h

			if ((!IstWandFlaeche_Hoehe0(p1.Neigung, p1.Hoehe, p1.bDachflaeche)) || (!IstDachFlaeche_HoeheNicht0(p2.Neigung, p2.Hoehe, p2.bDachflaeche)))
			{
				return false;
			}

			Neigung = p2.Neigung;
			Hoehe = p2.Hoehe;

			return true;
		}

		/// <summary>
		/// Matches the pattern that SetDachknick writes: a slope at height 0, then another at a
		/// positive height.
		/// </summary>
		public static bool GetDachknick(CEdge pEdge, out double Neigung1, out double Neigung2, out double Hoehe)
		{
			List<CDachneigungEigenschaft> Eigenschaften = CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge);

			Neigung1 = Neigung2 = Hoehe = 0;

			if (Eigenschaften.Count != 2)
			{
				return false;
			}

			var pNameDachneigungEigenschaft = Eigenschaften[0];
			var p2 = Eigenschaften[1];

			if (!IstDachFlaeche_Hoehe0(pNameDachneigungEigenschaft.Neigung, pNameDachneigungEigenschaft.Hoehe, pNameDachneigungEigenschaft.bDachflaeche) || !IstDachFlaeche_HoeheNicht0(p2.Neigung, p2.Hoehe, p2.bDachflaeche))
			{
				return false;
			}

			Neigung1 = pNameDachneigungEigenschaft.Neigung;
			Neigung2 = p2.Neigung;
			Hoehe = p2.Hoehe;

			return true;
		}

		/// <summary>
		/// Returns the bDachflaeche flag of the last property at or below BasisHoehe, chosen the
		/// same way as in GetDachneigung; false when none applies.
		/// </summary>
		public static bool IstDachflaeche(CEdge pEdge, double BasisHoehe)
		{
			List<CDachneigungEigenschaft> Eigenschaften;

			Eigenschaften = CEigenschaftenNamen.GetDachneigungEigenschaften(pEdge);

			bool bDach = false;

			foreach (var pNameDachneigungEigenschaft in Eigenschaften)
			{
				if (BasisHoehe >= pNameDachneigungEigenschaft.Hoehe)
				{
					bDach = pNameDachneigungEigenschaft.bDachflaeche;
				}
			}

			return bDach;
		}

		public static void SetDachneigung(CEdge pEdge, double Neigung)
		{
			SetWandOderDachneigung_H(pEdge, Neigung, 0, true);
		}

		public static void AppendDachneigung(CEdge pEdge, double Neigung, double Hoehe)
		{
			SetWandOderDachneigung_H(pEdge, Neigung, Hoehe, true, true);
		}

		/// <summary>
		/// Without Append the edge's slope properties are cleared first, so the new one becomes the
		/// only one.
		/// </summary>
		public static void SetWandOderDachneigung_H(CEdge pEdge, double Neigung, double Hoehe, bool bDachflaeche, bool Append = false)
		{
			if (!Append)
			{
				CEigenschaftenNamen.ClearDachneigungEigenschaften(pEdge);
			}

			CEigenschaftenNamen.AddDachneigungEigenschaft(pEdge, new CDachneigungEigenschaft(Neigung, Hoehe, bDachflaeche));
		}

		/// <summary>
		/// The old value is removed first so only one overhang value remains.
		/// </summary>
		public static void SetTraufueberstand(CEdge pEdge, double Ueberstand)
		{
			pEdge.RemoveEigenschaft("Ausmittlung_Traufe_Überstand");
			pEdge.SetEigenschaft("Ausmittlung_Traufe_Überstand", Ueberstand);
		}

		public static void SetWand(CEdge pEdge)
		{
			SetWandOderDachneigung_H(pEdge, 90, 0, false);
		}

		public static void SetWalmflaeche(CEdge pEdge, double Neigung, double Hoehe)
		{
			SetWand(pEdge);
			AppendDachneigung(pEdge, Neigung, Hoehe);
		}

		public static void SetDachknick(CEdge pEdge, double Neigung1, double Neigung2, double Hoehe)
		{
			SetDachneigung(pEdge, Neigung1);
			AppendDachneigung(pEdge, Neigung2, Hoehe);
		}

		/// <summary>
		/// One entry per edge, in edge order, scaled by Faktor.
		/// </summary>
		public static void GetUeberstaende(CPolygon pPolygon, List<double> UeberstandArray, int Faktor)
		{
			UeberstandArray.Clear();

			foreach (var pEdge in pPolygon.Edges)
			{
				UeberstandArray.Add(Faktor * GetTraufueberstand(pEdge));
			}
		}

		public static double GetTraufueberstand(CEdge pEdge)
		{
			double d = 0;

			pEdge.IstEigenschaft("Ausmittlung_Traufe_Überstand", out d);

			return d;
		}

		/// <summary>
		/// Negated overhang; NewAusmittlung uses it to offset subtraction polygons in the direction
		/// opposite to the outline.
		/// </summary>
		public static double GetTraufueberstand_Negativ(CEdge pEdge)
		{
			return -GetTraufueberstand(pEdge);
		}

		/// <summary>
		/// For each outline: offsets it by each edge's overhang into a fresh set, offsets its
		/// subtraction polygons by the negated overhang and links them to the new outline, runs
		/// Ausmittlung and appends the result to pAusmittlungPolygonSet. Success is judged by
		/// whether Ausmittlung added polygons; the first outline that adds none makes the call
		/// return false before AusmittlungDoc is assigned.
		/// </summary>
		static bool NewAusmittlung(CAusmittlungDoc AusmittlungDoc, CPolygonSet pPolygonSet, List<CPolygon> PolygonArray)
		{
			CPolygonSet pAusmittlungPolygonSet = new CPolygonSet();
			List<CPolygon> Polygone, Abzugsflaechen;

			for (int i = 0; i < PolygonArray.Count; i++)
			{
				Polygone = new List<CPolygon>();
				Abzugsflaechen = new List<CPolygon>();

				CPolygonSet pNewPolygonSet = new CPolygonSet();

				CPolygon p_Polygon = PolygonArray[i];
				CPolygon pNewPolygon = CNeuerUmriss.NeuerUmriss(pNewPolygonSet, p_Polygon, GetTraufueberstand, true);

				CEigenschaftenNamen.SetGrundriss(pNewPolygon);

				Polygone.Add(pNewPolygon);

				pPolygonSet.GetAbzugsflaechen(p_Polygon, Abzugsflaechen);

				for (int j = 0; j < Abzugsflaechen.Count; j++)
				{
					CPolygon pAbzugsflaeche = Abzugsflaechen[j];

					CPolygon pNeueAbzugsflaeche = CNeuerUmriss.NeuerUmriss(pNewPolygonSet, pAbzugsflaeche, GetTraufueberstand_Negativ, false);

					pNeueAbzugsflaeche.Abzugsflaechen.Add(pNewPolygon);
				}

				var Size = pNewPolygonSet.Polygone.Count;

				// Passing the accumulated set lets Ausmittlung number new faces after the ones
				// already produced.
				Ausmittlung(Polygone, pNewPolygonSet, pPolygonSet, pAusmittlungPolygonSet);

				if (pNewPolygonSet.Polygone.Count == Size)
				{
					return false;
				}

				pAusmittlungPolygonSet.Add(pNewPolygonSet);
			}

			AusmittlungDoc.pAusmittlungPolygonSet = pAusmittlungPolygonSet;

			return true;
		}

		public static bool NewAusmittlung(CAusmittlungDoc AusmittlungDoc, CPolygonPolygonset PolygonPolygonset)
		{
			List<CPolygon> PolygonArray = new List<CPolygon>();
			PolygonArray.Add(PolygonPolygonset.pPolygon);

			return NewAusmittlung(AusmittlungDoc, PolygonPolygonset.pPolygonSet, PolygonArray);
		}

		/// <summary>
		/// A slope within 0.001 of 90° marks a wall (bDachflaeche false); the slope value itself is
		/// stored either way.
		/// </summary>
		static void SetDachneigungOderWand(CEdge pEdge, double Neigung)
		{
			bool bDachflaeche = (Math.Abs(Neigung - 90) > 0.001);

			SetWandOderDachneigung_H(pEdge, Neigung, 0, bDachflaeche);
		}

		/// <summary>
		/// Sets one slope per edge of a four-edge outline, in edge order, and runs NewAusmittlung.
		/// The document is returned whether or not NewAusmittlung succeeds.
		/// </summary>
		public static CAusmittlungDoc CreateAusmittlung(CPolygon pPolygonGrundriss, CPolygonSet PolygonSet, double Neigung1, double Neigung2, double Neigung3, double Neigung4)
		{
			ASSERT(pPolygonGrundriss.Edges.Count == 4);
			SetDachneigungOderWand(pPolygonGrundriss.Edges[0], Neigung1);
			SetDachneigungOderWand(pPolygonGrundriss.Edges[1], Neigung2);
			SetDachneigungOderWand(pPolygonGrundriss.Edges[2], Neigung3);
			SetDachneigungOderWand(pPolygonGrundriss.Edges[3], Neigung4);

			CPolygonPolygonset PolygonPolygonset = new CPolygonPolygonset(pPolygonGrundriss, PolygonSet);

			CAusmittlungDoc pAusmittlungDoc = new CAusmittlungDoc();
			NewAusmittlung(pAusmittlungDoc, PolygonPolygonset);
			return pAusmittlungDoc;
		}
		/// <summary>
		/// Colour that InitDachflaechenPolygon gives to sloped faces.
		/// </summary>
		static Color STDCOLOR = Color.FromRgb(222, 92, 30);

	}
}
