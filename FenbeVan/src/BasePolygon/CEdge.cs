/*
 * Represents a line segment as two CVertex references held in a two-element array, with drawing
 * attributes such as line thickness, style and arrow flags. Most geometry works in the xy plane
 * only: intersection, foot point, hit distance, angle and left/right side. GetLaenge,
 * GetPointOnEdge and GetAbstand3D use all three coordinates. Endpoints are compared with ==. The
 * copy methods either map endpoints by list position into a target polygon set or create new
 * vertices.
 */
namespace FenbeVan.BasePolygon
{
	using ObbeNex;
	using ObbeNex.Base;
	using ObbeNex.Pages;
	using FenbeVan;
	using FenbeVan.MehrfachesBearbeiten;
	using FenbeVan.Pages;
	using FenbeVan.XMLElement;
	using System;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
	/// Edge
	/// </summary>
	public class CEdge: CBaseGrafikObject
	{
		public int Liniendicke;
		public CDashLine.T_DashTyp m_LinienStyle;
		public bool bIstHilfsLinie;
		public bool bDrawPfeilAmAnfang;
		public bool bDrawPfeilAmEnde;
		public bool Flag;
		public double m_Dachneigung;

		/// <summary>
		/// p1 and p2 read and write slots 0 and 1 of Vertices, so assigning them swaps the
		/// referenced object without copying coordinates.
		/// </summary>
		public CVertex p1
		{
			get => Vertices[0];
			set => Vertices[0] = value;
		}

		public CVertex p2
		{
			get => Vertices[ 1 ];
			set => Vertices[ 1 ] = value;
		}


		public CEdge():this(null,null)
		{
		}

		/// <summary>
		/// Initialized before any constructor body runs, so the constructors can assign p1 and p2;
		/// the parameterless constructor leaves both null.
		/// </summary>
		public CVertex[] Vertices = new CVertex[ 2 ];

		public CEdge( CVertex _p1, CVertex _p2 )
		{
			p1 = _p1;
			p2 = _p2;
		}

		public CVertex GetRichtung( bool bNormiert )
		{
			var v = new CVertex();
			GetRichtungsVektor( v, bNormiert );
			return v;
		}

		public void GetRichtungsVektor( CVertex v, bool bNormiert )
		{
			v.x = p2.x - p1.x;
			v.y = p2.y - p1.y;
			v.z = p2.z - p1.z;
			if (bNormiert)
			{
				v.Normiere();
			}
		}

		/// <summary>
		/// Midpoint in xy only; the overload that returns a vertex leaves its z as constructed.
		/// </summary>
		public void GetCenter( out double x, out double y )
		{
			x = (p1.x + p2.x) / 2.0;
			y = (p1.y + p2.y) / 2.0;
		}

		public CVertex GetCenter()
		{
			var pkt = new CVertex();
			GetCenter( out pkt.x, out pkt.y );
			return pkt;
		}


		/// <summary>
		/// Copies the base properties and, from another edge, line thickness, style and both arrow
		/// flags; bIstHilfsLinie, Flag and m_Dachneigung keep their values.
		/// </summary>
		public override void CopyEigenschaftenFrom( CBaseGrafikObject _Other )
		{
			base.CopyEigenschaftenFrom( _Other );
			if ((_Other is CEdge p))
			{
				Liniendicke        = p.Liniendicke;
				m_LinienStyle      = p.m_LinienStyle;
				bDrawPfeilAmAnfang = p.bDrawPfeilAmAnfang;
				bDrawPfeilAmEnde   = p.bDrawPfeilAmEnde;
			}
		}


		public double GetLaenge()
		{
			// A missing endpoint gives length 0 instead of an exception.
			if ((p1 is null) ||
				(p2 is null))
			{
				return 0.0; //z.B. Aufruf aus CRoofLine mit nur einer Kante
			}

			return p1.GetLaenge( p2 );
		}

		public double GetLaenge2D()
		{
			if ((p1 is null) ||
				(p2 is null))
			{
				return 0.0;
			}

			return p1.GetLaenge2D( p2 );
		}

		/// <summary>
		/// New list holding both endpoint references, nulls included, so changing the list leaves
		/// the edge untouched.
		/// </summary>
		public List<CVertex> GetVertices()
		{
			var array = new List<CVertex>();
			foreach (var Vertex in Vertices)
			{
				array.Add( Vertex );
			}

			return array;
		}


		/// <summary>
		/// Die Vertices des Orginalpolygons und des neuen Polygons sind gleich.
		/// Wir Mappen die zu exakt diesen Vertices in einer EdgeGroup
		/// </summary>
		private CVertex MapVertex(List<CVertex> OriginalVertices, List<CVertex> NewVertices, CVertex p)
		{
			// Finds p's position in OriginalVertices and returns the entry at the same position in
			// NewVertices; the lists must be parallel, and a p that is not found gives -1 and
			// throws.
			int iNr=OriginalVertices.IndexOf(p);
			return NewVertices[iNr];
		}



		/// <summary>
		/// Creates fresh copies of both endpoints, links a new edge to them, and adds the vertices
		/// and the edge to ZielPolygonSet; line properties are not copied.
		/// </summary>
		public CEdge CreateCopy(CPolygonSet ZielPolygonSet)
		{
			var OriginalVertices = GetVertices();
			var NewVertexArray = new List<CVertex>();
			foreach (var Vertex in OriginalVertices)
			  {
				NewVertexArray.Add(new CVertex(Vertex));
				}

			var pp1a = MapVertex(OriginalVertices, NewVertexArray, p1);
			var pp2a = MapVertex(OriginalVertices, NewVertexArray, p2);
			var pNewEdge = new CEdge(pp1a, pp2a);
			ZielPolygonSet.Vertices.AddRange(NewVertexArray);
			ZielPolygonSet.Edges.Add(pNewEdge);
			return pNewEdge;
			}


		/// <summary>
		/// Linear interpolation in 3D: 0 gives p1, 1 gives p2, 0.5 the midpoint, and values outside
		/// 0..1 extend the line.
		/// </summary>
		public CVertex GetPointOnEdge( double Faktor )
		{
			return new CVertex( p1.x + Faktor * (p2.x - p1.x),
						 p1.y + Faktor * (p2.y - p1.y),
						 p1.z + Faktor * (p2.z - p1.z) );
		}


		/// <summary>
		/// True if the two points match the endpoints within Abstand in xy, in either order.
		/// </summary>
		public bool IstGleich2D( CVertex v1, CVertex v2, double Abstand = 0.00001 )
		{
			if( v1.IstGleich2D( p1, Abstand ) && v2.IstGleich2D( p2, Abstand ) )
				return true;
			if (v2.IstGleich2D(p1, Abstand) && v1.IstGleich2D(p2, Abstand))
				return true;
			return false;
		}

		public bool IstGleich2D( CEdge pOtherEdge, double Abstand = 0.00001 )
		{
			return IstGleich2D( pOtherEdge.p1, pOtherEdge.p2, Abstand );
		}

		/// <summary>
		/// Copies properties and adds the edge to Dest first. It then maps each endpoint by its
		/// index in Src.Vertices to the same index in Dest.Vertices, so Dest.Vertices must already
		/// hold copies in Src's order. An endpoint not in Src.Vertices gets its own copy, which is
		/// not added to Dest.Vertices.
		/// </summary>
		public CEdge CreateCopy( CPolygonSet Src, CPolygonSet Dest )
		{
			var NewEdge = new CEdge();
			NewEdge.CopyEigenschaftenFrom( this );
			Dest.Edges.Add( NewEdge );

			int index = Src.Vertices.IndexOf( p1 );
			if (index >= 0)
			{
				NewEdge.p1 = Dest.Vertices[ index ];
			}
			else
			{
				NewEdge.p1 = p1.CreateCopy();
			}

			index = Src.Vertices.IndexOf( p2 );
			if (index >= 0)
			{
				NewEdge.p2 = Dest.Vertices[ index ];
			}
			else
			{
				NewEdge.p2 = p2.CreateCopy();
			}

			return NewEdge;
		}

		/// <summary>
		/// When the edges share an endpoint (==), returns the far end of this edge, the shared
		/// vertex and the far end of the other, and true; this = (A,B) and other = (B,C) give A, B,
		/// C. Without a shared endpoint it returns false with p1, p2 and the other edge's p1.
		/// </summary>
		public bool GetDreieck( CEdge pOtherEdge, out CVertex A1, out CVertex A2, out CVertex A3 )
		{
			CVertex p  = p1;
			CVertex p2 = this.p2;
			CVertex r  = pOtherEdge.p1;
			CVertex s  = pOtherEdge.p2;
			if (p == r)
			{
				A1 = p2;
				A2 = p;
				A3 = s;
				return true;
			}

			if (p == s)
			{
				A1 = p2;
				A2 = p;
				A3 = r;
				return true;
			}

			if (p2 == r) //damit wird eine Orientierung vorgegeben....
			{
				A1 = p;
				A2 = p2;
				A3 = s;
				return true;
			}

			if (p2 == s)
			{
				A1 = p;
				A2 = p2;
				A3 = r;
				return true;
			}

			A1 = p;
			A2 = p2;
			A3 = r;
			return false;
		}

		/// <summary>
		/// Gibt den Winkel zwischen zwei CEdge-Objekten am gemeinsamen Punkt in rad an.
		/// Existiert kein gemeinsamer Punkt, dann wird 0 zurück gegeben.
		/// </summary>
		public double GetAngle( CEdge pOtherEdge )
		{
			CVertex p;
			return GetAngle( pOtherEdge, out p );
		}

		/// <summary>
		/// Builds xy vectors from the shared endpoint to both far ends and takes the angle from
		/// their dot product, in 0..π. Example: a = (1,0) and b = (0,2) give cos 0 and π/2.
		/// </summary>
		public double GetAngle( CEdge pOtherEdge, out CVertex pBaseVertex )
		{
			var a = new CVertex();
			var b = new CVertex();
			var p = p1;
			CVertex p2 = this.p2;
			var r = pOtherEdge.p1;
			var s = pOtherEdge.p2;
			if (p == r)
			{
				a.x = p2.x - p.x;
				a.y = p2.y - p.y;
				b.x = s.x - p.x;
				b.y = s.y - p.y;
				pBaseVertex = p;
			}
			else if (p == s)
			{
				a.x = p2.x - p.x;
				a.y = p2.y - p.y;
				b.x = r.x - p.x;
				b.y = r.y - p.y;
				pBaseVertex = p;
			}
			else if (p2 == r)
			{
				a.x = p.x - p2.x;
				a.y = p.y - p2.y;
				b.x = s.x - p2.x;
				b.y = s.y - p2.y;
				pBaseVertex = p2;
			}
			else if (p2 == s)
			{
				a.x = p.x - p2.x;
				a.y = p.y - p2.y;
				b.x = r.x - p2.x;
				b.y = r.y - p2.y;
				pBaseVertex = p2;
			}
			else
			{
				pBaseVertex = null;
				return 0;
			}

			var denom = Math.Sqrt( (a.x * a.x +
							 a.y * a.y) *
							(b.x * b.x +
							 b.y * b.y) );

			// A zero-length edge returns the sentinel 1000000.0 instead of dividing by zero.
			if (Math.Abs( denom ) < 0.000001)
			{
				return 1000000.0;
			}

			var _cos = (a.x * b.x + a.y * b.y) / denom;
			// Cosines within 0.00001 of ±1 are snapped to 0 or π, which also keeps rounding beyond
			// ±1 away from Math.Acos.
			if (Math.Abs( Math.Abs( _cos ) - 1.0 ) < 0.00001)
			{
				if (_cos < 0.0)
				{
					return Math.PI;
				}

				return 0.0;
			}

			return Math.Acos( _cos );
		}

		/// <summary>
		/// Intersects in xy with parameter r on this edge and s on the other. With
		/// GeradenSchnittpunkt false, both must lie in 0..1 within 1e-6, so only segment crossings
		/// count; true accepts any point on the infinite lines. Parallel lines give null with r =
		/// 0; r is still returned when the segments miss. Example: (0,0)–(2,0) and (1,−1)–(1,1)
		/// give denom 4, r = s = 0.5, point (1,0).
		/// </summary>
		public CVertex Schnittpunkt( CEdge pOtherEdge, bool GeradenSchnittpunkt, out double r )
		{
			var  p1  = this.p1;
			CVertex p2 = this.p2;
			var  p3 = pOtherEdge.p1;
			var  p4 = pOtherEdge.p2;
			CVertex pSp = null;
			r = 0;
			var denom = (p2.x - p1.x) * (p4.y - p3.y) -
					  (p2.y - p1.y) * (p4.x - p3.x);
			if (Math.Abs( denom ) > 0.00001)
			{
				r = ((p1.y - p3.y) * (p4.x - p3.x) - (p1.x - p3.x) * (p4.y - p3.y)) / denom;
				if (GeradenSchnittpunkt == false)
				{
					var s = ((p1.y - p3.y) * (p2.x - p1.x) - (p1.x - p3.x) * (p2.y - p1.y)) / denom;
					GeradenSchnittpunkt = ((r >= -0.000001) && (r <= 1.000001) && (s >= -0.000001) &&
										(s <= 1.000001));
				}

				if (GeradenSchnittpunkt)
				{
					pSp = new CVertex();
					pSp.x = p1.x + r * (p2.x - p1.x);
					pSp.y = p1.y + r * (p2.y - p1.y);
					pSp.z = p1.z; //Annahme, in der Ebene sollten sich ja bei eienr 
					//dachform, die nicht in der Gleisebene liegt, alle Dinge schneiden....
				}
			}

			return pSp;
		}


		public CVertex Schnittpunkt( CEdge pOtherEdge, bool GeradenSchnittpunkt = false )
		{
			double r;
			return Schnittpunkt( pOtherEdge, GeradenSchnittpunkt, out r );
		}


		/// <summary>
		/// Copies only x and y of the intersection into v and reports whether one exists.
		/// </summary>
		public bool Schnittpunkt( CEdge pOtherEdge, CVector2D v, bool GeradenSchnittpunkt = false )
		{
			double r;
			var    pSp = Schnittpunkt( pOtherEdge, GeradenSchnittpunkt, out r );
			if (pSp is null)
			{
				return false;
			}

			v.x = pSp.x;
			v.y = pSp.y;
			return true;
		}

		public bool Schnittpunkt( double x1, double y1,
						   double x2, double y2, CVector2D v, bool GeradenSchnittpunkt = false )
		{
			double r;
			// The other segment is built at z = 0 from the given coordinates.
			var e1 = new CEdge( new CVertex( x1, y1, 0 ), new CVertex( x2, y2, 0 ) );
			var pSp = Schnittpunkt( e1, GeradenSchnittpunkt, out r );
			if (pSp is null)
			{
				return false;
			}

			v.x = pSp.x;
			v.y = pSp.y;
			return true;
		}


		/// <summary>
		/// Matches references (==) in either order first; with NurPointer false it also accepts
		/// coordinate equality within 0.00001.
		/// </summary>
		public bool IstGleich( CVertex op1, CVertex op2, bool NurPointer )
		{
			if ((p1 == op1) && (p2 == op2))
			{
				return true;
			}

			if ((p2 == op1) && (p1 == op2))
			{
				return true;
			}

			if (NurPointer == false)
			{
				if (op1.IstGleich( p1, 0.00001 ) && op2.IstGleich( p2, 0.00001 ))
				{
					return true;
				}

				if (op2.IstGleich( p1, 0.00001 ) && op1.IstGleich( p2, 0.00001 ))
				{
					return true;
				}
			}

			return false;
		}

		public bool IstGleich( CEdge pOtherEdge, bool NurPointer = true )
		{
			return IstGleich( pOtherEdge.p1, pOtherEdge.p2, NurPointer );
		}

		/// <summary>
		/// Hit test: the foot point must lie on the segment (0 ≤ r ≤ 1) and l squared must be below
		/// QuadratAbstand; a zero-length edge gets r = 1e10 and never hits.
		/// </summary>
		public override bool PointInObject( double xKoord, double yKoord,
									 double QuadratAbstand, CPolygonSet pPolygonSet )
		{
			double l,
				r;
			GetAbstand( xKoord, yKoord, out l, out r );
			return ((r >= 0) && (r <= 1) && (l * l < QuadratAbstand)) ? true : false;
		}


		public void GetAbstand( double xKoord, double yKoord, out double l, out double r )
		{
			GetAbstand( new CVertex( xKoord, yKoord, 0 ), p1, p2, out l, out r );
		}

		/// <summary>
		/// r is C's projection onto AB as a fraction of AB, and l is the xy distance from C to the
		/// foot point. A(0,0), B(4,0), C(1,3) give r = 0.25, foot (1,0), l = 3. A zero-length AB
		/// sets both to 1e10.
		/// </summary>
		private static void GetAbstand( CVertex C, CVertex A, CVertex B,
								 out double l, out double r )
		{
			var length = A.GetLaenge2D( B );
			if (length > 0)
			{
				r = ((C.x - A.x) * (B.x - A.x) +
					(C.y - A.y) * (B.y - A.y)) / (length * length);
				var p = new CVertex(); //P = Fußpunkt des Lotes der Strecke C, AB
				p.x = A.x + r * (B.x - A.x);
				p.y = A.y + r * (B.y - A.y);
				l = p.GetLaenge2D( C );
			}
			else
			{
				l = r = 1.0e10;
			}
		}

		/// <summary>
		/// Same as GetAbstand but against the endpoints' drawn positions m_DrawX and m_DrawY.
		/// </summary>
		public void GetAbstand_BzglGezeichnet( double xKoord, double yKoord, out double l, out double r )
		{
			//de facto ersteinmal nur für Grundrißlinien geignet, da nur 2dXY verwendet wird
			var    v  = new CVertex( xKoord, yKoord, 0 );
			CVertex pp1 = new CVertex( p1.m_DrawX, p1.m_DrawY, 0 );
			CVertex pp2 = new CVertex( p2.m_DrawX, p2.m_DrawY, 0 );
			GetAbstand( v, pp1, pp2, out l, out r );
		}

		/// <summary>
		/// 3D version with the same meaning of r and l and the same 1e10 result for a zero-length
		/// edge.
		/// </summary>
		public void GetAbstand3D( double xKoord, double yKoord, double zKoord,
							 out double l, out double r )
		{
			var pP  = new CVertex( xKoord, yKoord, zKoord );
			var pP1 = p1;
			var pP2 = p2;
			var length        = pP1.GetLaenge( pP2 );
			if (length > 0)
			{
				r = ((pP.x - pP1.x) * (pP2.x - pP1.x) +
					(pP.y - pP1.y) * (pP2.y - pP1.y) +
					(pP.z - pP1.z) * (pP2.z - pP1.z)) / (length * length);
				var p = new CVertex(); //P = Fußpunkt des Lotes der Strecke C, AB
				p.x = pP1.x + r * (pP2.x - pP1.x);
				p.y = pP1.y + r * (pP2.y - pP1.y);
				p.z = pP1.z + r * (pP2.z - pP1.z);
				l   = p.GetLaenge( pP );
			}
			else
			{
				l = r = 1.0e10;
			}
		}


		/// <summary>
		/// Foot point in xy; z is kept from C because the result starts as a copy of C. For a
		/// zero-length edge that copy is returned unchanged with r = 1e10.
		/// </summary>
		public CVertex GetFusspunkt( CVertex C, out double r )
		{
			var raus = new CVertex( C );
			var A    = p1;
			var B    = p2;
			var length = A.GetLaenge2D( B );
			if (length > 0)
			{
				r = ((C.x - A.x) * (B.x - A.x) +
					(C.y - A.y) * (B.y - A.y)) / (length * length);
				raus.x = A.x + r * (B.x - A.x);
				raus.y = A.y + r * (B.y - A.y);
			}
			else
			{
				r = 1.0e10;
			}

			return raus;
		}

		public CVertex GetFusspunkt( CVertex C )
		{
			double r;
			return GetFusspunkt( C, out r );
		}


		/// <summary>
		/// Slot 0 or 1 holding v (compared with ==), or -1.
		/// </summary>
		public int IndexOf( CVertex v )
		{
			for (var i = 0; i < Vertices.Length; i++)
			{
				if (Vertices[ i ] == v)
				{
					return i;
				}
			}

			return -1;
		}


		/// <summary>
		/// Hides the base method; produces text such as "Länge = 3.50 m" with two decimals
		/// (separator from the current culture) and appends it through CCommon.AppendText with
		/// "\n".
		/// </summary>
		public static new void AddNameUndLaenge( StringBuilder sb, string Name, double Laenge )
		{
			CCommon.AppendText( sb, string.Format( "{0} = {1:0.00} m", Name, Laenge ), "\n" );
		}


		public override void AddInfo( StringBuilder sb, CPolygonSet Parent )
		{
			base.AddInfo( sb, Parent );
			AddNameUndLaenge( sb, "Länge", GetLaenge() );
		}


		/// <summary>
		/// q is the signed xy distance of C from the edge's line: the cross product divided by the
		/// edge length. Edge (0,0)–(1,0) with C = (0,1) gives q = −1, so −1 (left); points within
		/// 0.0001 of the line give 0.
		/// </summary>
		public int GetLeftRight( CVertex C )
		{

			var p1 = this.p1;
			CVertex p2 = this.p2;

			var a = p1.y - C.y;
			var b = p2.x - p1.x;
			var l = p2.y - p1.y;
			var c = p1.x - C.x;
			var q = (a * b - c * l) / p1.GetLaenge( p2 );
			if (Math.Abs( q ) < 0.0001)
			{
				return 0;
			}

			if (q < 0)
			{
				//L = Punkt C (X,Y) liegt links
				return -1;
			}

			return 1; //R = Punkt C (X,Y) liegt rechts
		}

		public override Pages.CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(
			CTabbedDialogBaseView Parent, CPolygonSet _PolygonSet )
		{
			return new Pages.CTabHeaderCtrlItem_BearbeitenEdge_MainTab( Parent, this, _PolygonSet );
		}

		public override IEnumerable<XMLElementBaseHerstellerMaterial> GetVerfuegbareElemente( XMLElementHerstellerItem Hersteller )
		{
			return Hersteller.m_LinienArray.GetList();
		}


		/// <summary>
		/// A null edge is ignored; each endpoint goes through CVertex.AddVertexIfNotExist.
		/// </summary>
		public static void AddVerticesIfNotExist( List<CVertex> Vertices, CEdge e )
		{
			if (e is null)
			{
				return;
			}

			foreach (var p in e.Vertices)
			{
				CVertex.AddVertexIfNotExist( Vertices, p );
			}
		}

		public override void AddVertices( List<CVertex> Array )
		{
			AddVerticesIfNotExist( Array, this );
		}


		public override void GetAll( List<CBaseGrafikObject> All )
		{
			base.GetAll( All );
			{
				// After the base entries, each endpoint is added unless already in the list.
				foreach (var Vertex in Vertices)
				{
					if (All.IndexOf( Vertex ) < 0)
					{
						All.Add( Vertex );
					}
				}
			}
		}

		internal bool GehoertZuEdge( CVertex v )
		{
			return ((p1 == v) || (p2 == v));
		}

		/// <summary>
		/// Selects the Bemassung entries whose m_Edge is this edge, then the edge itself through
		/// the base, then both endpoints.
		/// </summary>
		public override void SelectAll( CPolygonSet ps )
		{
			foreach (var b in ps.Bemassung)
			{
				if (b.m_Edge == this)
				{
					b.SelectAll( ps );
				}
			}

			base.SelectAll( ps );
			p1.SelectAll( ps );
			p2.SelectAll( ps );
		}



		/// <summary>
		/// Zero-based count to a one-based name: 0 gives "L1".
		/// </summary>
		public static string FormatNewName( int ArrayCount )
		{
			return string.Format( "L{0}", ArrayCount + 1 );

		}


		public override CMehrfachesBearbeitenBase GetMehrfachesBearbeiten()
		{
			return new CMehrfachesBearbeiten_Edge( this );
		}
	}
}
