/*
 * Rotates a polygon's vertices, together with any extra vertices passed in, about the line where
 * the polygon's plane meets the plane z = 0, so that they come to lie in z = 0, and also rotates
 * points back into the polygon's plane. Each direction builds both planes and takes the tilt angle
 * between the polygon normal and (0,0,1). It then tries a rotation with one sign of that angle,
 * then the other sign, then a projection fallback. After each try it checks whether every point
 * lies within 0.001 of the target plane. Between tries the saved coordinates are copied back into
 * the same vertex objects, so all work is done in place.
 */
namespace FenbeVan.BasePolygon
{
	using ObbeNex;
	using ObbeNex.Pages;
	using FenbeVan;
	using FenbeVan.MehrfachesBearbeiten;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Drehung von 2d-Polygonen in die xy-Bildschirm-Ebene (z=0)
	/// und wieder umgekehrt.
	/// </summary>
	public class CDrehePolygon
	{
		/// <summary>
		/// Overload that discards the two axis points; the result and the tilt angle in degrees are
		/// those of the five-argument overload.
		/// </summary>
		public static T_DrehePolygon_Result DrehePolygonInXYEbene( CPolygon pPolygon, List<CVertex> ZusatzVertexArray,
													    out double AusmittlungNeigung )
		{
			return DrehePolygonInXYEbene( pPolygon, ZusatzVertexArray, out AusmittlungNeigung,
								   out var p1, out var p2 );
		}

		/// <summary>
		/// Treats the vertex as a 1×4 row vector (x, y, z, 1) multiplied from the left by M, so
		/// translations held in M take effect; the result overwrites the vertex in place and the
		/// fourth component is dropped.
		/// </summary>
		private static void AnwendenTransformationsMatrixAufVertex( CVertex v, CMatrix M )
		{
			var v1Matrix = new CMatrix( 1, 4 );
			v1Matrix.SetElement( 0, 0, v.x );
			v1Matrix.SetElement( 0, 1, v.y );
			v1Matrix.SetElement( 0, 2, v.z );
			v1Matrix.SetElement( 0, 3, 1 );

			var pMatrix = v1Matrix.Mul( M );
			v.x = pMatrix.GetElement( 0, 0 );
			v.y = pMatrix.GetElement( 0, 1 );
			v.z = pMatrix.GetElement( 0, 2 );
		}

		private static void AnwendenTransformationsMatrix( List<CVertex> Vertices, CMatrix M )
		{
			foreach (var v in Vertices)
			{
				AnwendenTransformationsMatrixAufVertex( v, M );
			}
		}

		/// <summary>
		/// Variant of DreheVerticesUmAchse3D for an axis parallel to the x axis: only p1's y and z
		/// are moved to the origin, Winkel is already in radians, and p2 is not read.
		/// </summary>
		private static void DreheVerticesUmXAchse( List<CVertex> Vertices, CVertex p1, CVertex p2, double Winkel )
		{
			CMatrix mt = new CMatrix( 4, 4 );
			CMatrix m0 = new CMatrix( 4, 4 );
			CMatrix m5 = new CMatrix( 4, 4 );
			m0.SetTranslation( 0, -p1.y, -p1.z );
			m5.SetTranslation( 0, p1.y, p1.z );

			mt.SetRotationX( Math.Cos( Winkel ), Math.Sin( Winkel ) );
			// m' = m0 * mt * m5
			var m = m0.Mul( mt.Mul( m5 ) );
			// With row vectors the leftmost factor acts first: move to the origin, rotate, move
			// back.
			AnwendenTransformationsMatrix( Vertices, m );
		}

		/// <summary>
		/// Rotates every vertex in place by WinkelInGradian degrees about the line through p1 and
		/// p2. Returns false without touching the vertices when the two points are closer than
		/// 0.0001; callers turn that into PARALELL.
		/// </summary>
		public static bool DreheVerticesUmAchse3D( List<CVertex> Vertices, CVertex p1, CVertex p2, double WinkelInGradian )
		{
			// Degrees to radians, e.g. 90 gives π/2.
			var Winkel = WinkelInGradian * Math.PI / 180;
			var d      = new CVertex( p2.x - p1.x, p2.y - p1.y, p2.z - p1.z );
			if (d.GetLaenge() < 0.0001)
			{
				return false;
			}

			d.Normiere();
			// Length of the unit axis direction projected onto the yz plane; near zero the axis
			// runs along x, so the rotation about X is used, which also avoids dividing by l_yz
			// below.
			var l_yz     = Math.Sqrt( d.y * d.y + d.z * d.z );
			if (l_yz <= 0.0001)
			{
				DreheVerticesUmXAchse( Vertices, p1, p2, Winkel );
				return true;
			}

			// AlphaYZ is the angle of the axis's yz projection from the z axis, and AlphaX is the
			// angle between the axis and the yz plane. Both come from Math.Acos and are
			// non-negative, so the signs of d.x and d.y do not enter; the callers check the
			// resulting plane and retry with the opposite angle.
			var AlphaYZ  = Math.Acos( d.z / l_yz );

			var AlphaX  = Math.Acos( l_yz );

			CMatrix m0  = new CMatrix( 4, 4 );
			CMatrix m0t = new CMatrix( 4, 4 );
			CMatrix m1  = new CMatrix( 4, 4 );
			CMatrix mt  = new CMatrix( 4, 4 );
			CMatrix mtt = new CMatrix( 4, 4 );
			CMatrix m2  = new CMatrix( 4, 4 );
			CMatrix m3  = new CMatrix( 4, 4 );
			m0.SetTranslation( -p1.x, -p1.y, -p1.z );
			m0t.SetTranslation( p1.x, p1.y, p1.z );

			m1.SetRotationX( Math.Cos( AlphaYZ ), Math.Sin( AlphaYZ ) );
			mt.SetRotationX( Math.Cos( -AlphaYZ ), Math.Sin( -AlphaYZ ) );
			m2.SetRotationY( Math.Cos( AlphaX ), Math.Sin( AlphaX ) );
			mtt.SetRotationY( Math.Cos( -AlphaX ), Math.Sin( -AlphaX ) );

			m3.SetRotationZ( Math.Cos( Winkel ), Math.Sin( Winkel ) );

			// m' = m0 * m1 * m2 * m3 * mtt * mt * m0t;
			var m = m0.Mul( m1.Mul( m2.Mul( m3.Mul( mtt.Mul( mt.Mul( m0t ) ) ) ) ) );
			// m0 acts first and m0t last: move p1 to the origin, turn by the two axis angles,
			// rotate about z by Winkel, turn back by the negated angles, move back.
			AnwendenTransformationsMatrix( Vertices, m );
			return true;
		}


		/// <summary>
		/// Rotates like the public overload, then passes every coordinate of every vertex to
		/// CRunden.RundeAufNachkommastellen with the given count (3 in every call here); this
		/// happens even when the rotation returned false.
		/// </summary>
		private static bool DreheVerticesUmAchse3D( List<CVertex> Vertices, CVertex AchseP1, CVertex AchseP2,
											 double WinkelInGradian, int RundeAufAnzahlNachkommastellen )
		{
			var result = DreheVerticesUmAchse3D( Vertices, AchseP1, AchseP2, WinkelInGradian );
			foreach (var Vertex in Vertices)
			{
				CRunden.RundeAufNachkommastellen( ref Vertex.x, RundeAufAnzahlNachkommastellen );
				CRunden.RundeAufNachkommastellen( ref Vertex.y, RundeAufAnzahlNachkommastellen );
				CRunden.RundeAufNachkommastellen( ref Vertex.z, RundeAufAnzahlNachkommastellen );
			}

			return result;
		}


		/// <summary>
		/// Dest is cleared and filled with new CVertex objects built from Src, so later rotations
		/// of Src leave Dest unchanged.
		/// </summary>
		private static void GetVerticesCopy( List<CVertex> Dest, List<CVertex> Src )
		{
			Dest.Clear();
			foreach (var Vertex in Src)
			{
				Dest.Add( new CVertex( Vertex ) );
			}
		}

		/// <Summary>
		/// Kopiert nur die Koordinaten in die gleichen Koordinaten des Dest-Array.
		/// </Summary>
		private static void CopyVertexKoordinaten( List<CVertex> Dest, List<CVertex> Src )
		{
			// Writes saved coordinates back into the existing vertex objects instead of replacing
			// them, so every other reference to those objects sees the restore; Dest needs at
			// least Src.Count entries.
			for (var i = 0; i < Src.Count; i++)
			{
				var Vertex = Src[i];
				Dest[i].CopyKoordinaten( Vertex );
			}
		}

		/// <summary>
		/// Returns the signed distance with the largest magnitude, not its absolute value:
		/// distances 0.2 and -0.5 give -0.5. An empty list gives 0, and callers compare results
		/// with Math.Abs.
		/// </summary>
		public static double GetMaxAbstandVonPlane( List<CVertex> Array, CPlane Plane )
		{
			var Max = 0.0;
			for (var i = 0; i < Array.Count; i++)
			{
				var v       = Array[i];
				var AbstVon = Plane.GetAbstand( v );
				if (Math.Abs( AbstVon ) > Math.Abs( Max ))
				{
					Max = AbstVon;
				}
			}

			return Max;
		}


		private static bool VerticesInPlane( List<CVertex> Array, CPlane Plane )
		{
			var MaxAbstand = GetMaxAbstandVonPlane( Array, Plane );
			// An empty list counts as lying in the plane.
			return Math.Abs( MaxAbstand ) <= 0.001;
		}

		/// <summary>
		/// Projection fallback: each vertex is laid into z = 0 at its 3D distance from its 2D foot
		/// point on Schnittlinie. Example: foot point (0,0,0) and vertex (3,0,4) give 5; the
		/// flattened vertex (3,0,0) lies 3 away, so the factor 5/3 moves it to (5,0,0).
		/// </summary>
		private static void DrehePolygonInXYEbene_AlteVariante( List<CVertex> Vertices, CEdge Schnittlinie )
		{
			for (var i = 0; i < Vertices.Count; i++)
			{
				var v = Vertices[i];
				if (Math.Abs( v.z ) < 0.0001)
				{
					continue;
				}

				double r;
				var    fp = Schnittlinie.GetFusspunkt( v, out r );
				fp.z = 0;
				var l_fp0 = fp.GetLaenge( v );
				v.z = 0;
				// z is already zeroed here, so a vertex on the axis, or one whose flattened
				// position equals the foot point, stays flattened in place.
				if (l_fp0 < 0.0001)
				{
					continue;
				}

				var l = new CEdge( fp, v );
				//von Schnittlinie-Fußpunkt bis zum Punkt3D-fp0
				var l_Gesamt = l.GetLaenge();
				//Gesamtlänge von Schnittlinie-Fußpunkt bis zum Punkt3D
				if (l_Gesamt < 0.0001)
				{
					continue;
				}

				var vi = l.GetPointOnEdge( l_fp0 / l_Gesamt );
				v.x = vi.x;
				v.y = vi.y;
			}
		}

		/// <summary>
		/// AusmittlungNeigung is the angle in degrees between the polygon normal and (0,0,1). p1
		/// and p2 are the axis where the polygon plane meets z = 0, and are null if the plane
		/// cannot be built. PARALELL is returned when the plane or line cannot be obtained or the
		/// axis is degenerate; otherwise OK, even when the chosen candidate still misses the 0.001
		/// tolerance.
		/// </summary>
		public static T_DrehePolygon_Result DrehePolygonInXYEbene( CPolygon pPolygon, List<CVertex> ZusatzVertexArray,
													    out double AusmittlungNeigung, out CVertex p1, out CVertex p2 )
		{
			// The plane through (0,0,0), (0,1,0) and (1,0,0) is z = 0.
			var PlaneBildschirm = new CPlane( new CVertex( 0, 0, 0 ), new CVertex( 0, 1, 0 ), new CVertex( 1, 0, 0 ) ); //Bildschirm

			var PolygonPlane = new CPlane();
			AusmittlungNeigung = 0;
			p1                 = null;
			p2                 = null;
			if (!PolygonPlane.InitPlaneFromPolygon( pPolygon ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			var Einheitsvektor = new CVertex( 0, 0, 1 );
			AusmittlungNeigung = Einheitsvektor.GetAngle( PolygonPlane.n ) * 180 / Math.PI;

			//In der Schnittlinie sind p1 und p2 als Verweise vorgegeben auf die Vertices[]
			//Die Vertices können ja gedreht werden.
			if (!PolygonPlane.GetSchnittLinie( PlaneBildschirm, out p1, out p2 ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			pPolygon.GetFlaeche();
			var Vertices = pPolygon.GetVertices();
			// The extra vertices are appended so they go through exactly the same rotation as the
			// polygon's own vertices.
			Vertices.AddRange( ZusatzVertexArray );
			var VerticesSave = new List<CVertex>();
			// Saved before any rotation so each later try starts from the original coordinates.
			GetVerticesCopy( VerticesSave, Vertices );

			if (!DreheVerticesUmAchse3D( Vertices, p1, p2, -AusmittlungNeigung, 3 ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			if (!VerticesInPlane( Vertices, PlaneBildschirm ))
			{
				var    MaxA     = GetMaxAbstandVonPlane( Vertices, PlaneBildschirm );
				// The negative angle missed: restore and try the positive angle, keeping the first
				// try's worst distance in MaxA.
				CopyVertexKoordinaten( Vertices, VerticesSave );

				if (!DreheVerticesUmAchse3D( Vertices, p1, p2, AusmittlungNeigung, 3 ))
				{
					return T_DrehePolygon_Result.PARALELL;
				}

				if (!VerticesInPlane( Vertices, PlaneBildschirm ))
				{
					var    MaxB    = GetMaxAbstandVonPlane( Vertices, PlaneBildschirm );
					var    SchnittlinieBildschirmPolygonEbene =
						new CEdge( p1, p2 );
					// Both rotations missed: restore and use the projection fallback, keeping
					// MaxB.
					CopyVertexKoordinaten( Vertices, VerticesSave );
					DrehePolygonInXYEbene_AlteVariante( Vertices, SchnittlinieBildschirmPolygonEbene );
					if (!VerticesInPlane( Vertices, PlaneBildschirm ))
					{
						var    MaxC    = GetMaxAbstandVonPlane( Vertices, PlaneBildschirm );
						// If either rotation came closer than the fallback, restore and repeat the
						// better rotation. For example, MaxA = 0.01, MaxB = 0.5 and MaxC = 0.02
						// repeat the negative angle. Otherwise the fallback's result stays.
						if (Math.Abs( MaxA ) < Math.Abs( MaxC ) ||
							Math.Abs( MaxB ) < Math.Abs( MaxC ))
						{
							CopyVertexKoordinaten( Vertices, VerticesSave );
							if (Math.Abs( MaxA ) < Math.Abs( MaxB ))
							{
								if (!DreheVerticesUmAchse3D( Vertices, p1, p2, -AusmittlungNeigung, 3 ))
								{
									return T_DrehePolygon_Result.PARALELL;
								}
							}
							else
							{
								if (!DreheVerticesUmAchse3D( Vertices, p1, p2, AusmittlungNeigung, 3 ))
								{
									return T_DrehePolygon_Result.PARALELL;
								}
							}
						}
					}
				}
			}

			return T_DrehePolygon_Result.OK;
		}

		public static T_DrehePolygon_Result DreheVerticesZurueckAusXYEbene( CPolygon pOriginalPolygon, List<CVertex> GesamtVertices )
		{
			return DrehePunkteAusXYEbeneInPolygonEbene( pOriginalPolygon, GesamtVertices );
		}

		/// <summary>
		/// Inverse of the projection fallback. For each vertex in z = 0 it takes the xy distance to
		/// its foot point on the axis and finds where the line from the vertex towards z = 1 meets
		/// Plane. It then places the vertex on the ray from the foot point through that point, at
		/// the same distance. Vertices on the axis, or whose pierce point coincides with the foot
		/// point, stay unchanged.
		/// </summary>
		private static void DreheVerticesZurueckAusXYEbene_AlteVariante( List<CVertex> Vertices, CEdge Schnittlinie,
														    CPlane Plane )
		{
			foreach (var v in Vertices)
			{
				double r;
				var    fp = Schnittlinie.GetFusspunkt( v, out r );
				var    l  = new CEdge( fp, v );
				var    l_fp0Neu = l.GetLaenge(); //Abstand des Schnittpunktes zum 2D-Punkt im Bildschirm!
				if (l_fp0Neu < 0.001)
				{
					continue;
				}

				// a_Neu differs from v only in z, so b_Neu is vertical when v.z is 0.
				var a_Neu = new CVertex( v.x, v.y, 1 );
				var b_Neu = new CEdge( v, a_Neu );
				var c_Neu = Plane.GetDurchstosspunkt( b_Neu ); //Neuer Drehpunkt im 3D Raum
				var d     = new CEdge( fp, c_Neu );
				var e     = d.GetLaenge(); //Länge des neuen Drehpunktes
				if (e < 0.001)
				{
					continue;
				}

				var f = d.GetPointOnEdge( l_fp0Neu / e ); //Neuer Vertex im 3D Raum
				v.x = f.x;
				v.y = f.y;
				v.z = f.z;
			}
		}


		/// <summary>
		/// Mirrors DrehePolygonInXYEbene in the other direction: it tries the positive tilt angle
		/// first, then the negative one, then the fallback, and checks against the polygon's plane
		/// instead of z = 0. pPolygon only supplies the plane; VertexArray is changed in place.
		/// </summary>
		private static T_DrehePolygon_Result DrehePunkteAusXYEbeneInPolygonEbene( CPolygon pPolygon, List<CVertex> VertexArray )
		{
			var PlaneBildschirm = new CPlane( new CVertex( 0, 0, 0 ), new CVertex( 0, 1, 0 ), new CVertex( 1, 0, 0 ) ); //Bildschirm

			var PolygonPlane = new CPlane();
			if (!PolygonPlane.InitPlaneFromPolygon( pPolygon ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			var Einheitsvektor = new CVertex( 0, 0, 1 );
			var WinkelInGrad   = Einheitsvektor.GetAngle( PolygonPlane.n ) * 180 / Math.PI;

			//In der Schnittlinie sind p1 und p2 als Verweise vorgegeben auf die Vertices[]
			//Die Vertices können ja gedreht werden.
			CVertex p1;
			CVertex p2;
			if (!PolygonPlane.GetSchnittLinie( PlaneBildschirm, out p1, out p2 ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			var FuerSpaeteres = new List<CVertex>();
			GetVerticesCopy( FuerSpaeteres, VertexArray );

			if (!DreheVerticesUmAchse3D( VertexArray, p1, p2, WinkelInGrad, 3 ))
			{
				return T_DrehePolygon_Result.PARALELL;
			}

			if (!VerticesInPlane( VertexArray, PolygonPlane ))
			{
				var MaxA = GetMaxAbstandVonPlane( VertexArray, PolygonPlane );
				CopyVertexKoordinaten( VertexArray, FuerSpaeteres );

				if (!DreheVerticesUmAchse3D( VertexArray, p1, p2, -WinkelInGrad, 3 ))
				{
					return T_DrehePolygon_Result.PARALELL;
				}

				if (!VerticesInPlane( VertexArray, PolygonPlane ))
				{
					var    MaxB    = GetMaxAbstandVonPlane( VertexArray, PolygonPlane );
					var    SchnittlinieBildschirmPolygonEbene = new CEdge( p1, p2 );
					CopyVertexKoordinaten( VertexArray, FuerSpaeteres );
					DreheVerticesZurueckAusXYEbene_AlteVariante( VertexArray, SchnittlinieBildschirmPolygonEbene, PolygonPlane );
					if (!VerticesInPlane( VertexArray, PolygonPlane ))
					{
						var    MaxC    = GetMaxAbstandVonPlane( VertexArray, PolygonPlane );
						// Same choice as on the forward path: the rotation with the smaller worst
						// distance is redone if it beat the fallback.
						if (Math.Abs( MaxA ) < Math.Abs( MaxC ) ||
							Math.Abs( MaxB ) < Math.Abs( MaxC ))
						{
							CopyVertexKoordinaten( VertexArray, FuerSpaeteres );
							if (Math.Abs( MaxA ) < Math.Abs( MaxB ))
							{
								if (!DreheVerticesUmAchse3D( VertexArray, p1, p2, WinkelInGrad, 3 ))
								{
									return T_DrehePolygon_Result.PARALELL;
								}
							}
							else
							{
								if (!DreheVerticesUmAchse3D( VertexArray, p1, p2, -WinkelInGrad, 3 ))
								{
									return T_DrehePolygon_Result.PARALELL;
								}
							}
						}
					}
				}
			}

			return T_DrehePolygon_Result.OK;
		}
	}
}
