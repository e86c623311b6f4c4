/*
 * Builds, for each horizontal footprint edge, a sloped plane that rises from the edge at a given
 * angle. CAusmittlungDoc only holds two polygon sets. Each CAusmittlungEdge keeps its edge, its
 * angle, its plane and flags about intersections with other planes.
 */
using System;
using FenbeVan.BasePolygon;
using ObbeNex;


namespace FenbeVan.Ausmittlung
{
	public class CAusmittlungDoc
	{
		public CPolygonSet pAusmittlungPolygonSet;

		public CPolygonSet GrundrissPolygonSet = new CPolygonSet();
	}


	public class CAusmittlungEdge
	{
		public CEdge pEdge;

		public double Winkel;

		public CPlane pPlane;

		public bool NeigungRechts;

		public double s;

		public bool SchnittExistiert;

		public bool SchnittNiedriger;

		public bool AufSchnittHoehe;

		public CPlane pSchnittPlane;

		public bool NiedrigsterSchnittpunkt;

		public CVertex SchnittLinieP = new CVertex();

		public CVertex Schnittpunkt = new CVertex();

		public int OriginalNummer = -1;

		/// <summary>
		/// The three intersection flags start false, and InitAusmittlungEdge builds the plane at
		/// base height 0.
		/// </summary>
		public CAusmittlungEdge(CEdge _pEdge, double _Winkel, bool _NeigungRechts)
		{
			pEdge = _pEdge;

			NeigungRechts = _NeigungRechts;

			NeigungRechts = true;	// V01.00.23

			InitAusmittlungEdge(_Winkel, 0);

			SchnittExistiert = false;

			SchnittNiedriger = false;

			AufSchnittHoehe = false;
		}

		/// <summary>
		/// Takes the angle, side and a new CPlane built from the other edge's plane, but not
		/// OriginalNummer or the intersection points, which keep their defaults.
		/// </summary>
		public CAusmittlungEdge(CEdge _pEdge, CAusmittlungEdge pOther)
		{
			pEdge = _pEdge;

			Winkel = pOther.Winkel;

			NeigungRechts = pOther.NeigungRechts;

			pPlane = new CPlane(pOther.pPlane);

			SchnittExistiert = false;

			SchnittNiedriger = false;

			AufSchnittHoehe = false;
		}

		/// <summary>
		/// The plane passes through both edge ends and a third point p3. DrehePunkt2D derives p3
		/// from the edge with a quarter turn, whose sign depends on NeigungRechts.
		/// </summary>
		public void InitAusmittlungEdge(double _Winkel, double BasisHoehe)
		{
			Winkel = _Winkel;

			double s, sp;

			CVertex p3;

			CVertex p1 = pEdge.p1;

			CVertex p2 = pEdge.p2;

			// Both ends must have the same z, or the plane would not start level along the edge.
			CObject.ASSERT(Math.Abs(p1.z - p2.z) < 0.0000001);

			if (NeigungRechts)
			{
				p3 = CVertex.DrehePunkt2D(p1, p2, 0.1, +Math.PI / 2);
			}
			else
			{
				p3 = CVertex.DrehePunkt2D(p1, p2, 0.1, -Math.PI / 2);
			}

			// At a right angle within 1e-6, Tan(Winkel) would be huge or infinite, so p3 is lifted
			// to a fixed 10000 instead.
			if (Math.Abs(Winkel - (Math.PI / 2)) <= 0.000001)
			{
				p3.z = 10000d;
			}
			else
			{
				pEdge.GetAbstand(p3.x, p3.y, out s, out sp);

				// Example: with s = 0.1 and Winkel = π/4, Tan is 1, so p3.z = BasisHoehe + 0.1.
				p3.z = BasisHoehe + s * Math.Tan(Winkel);
			}

			pPlane = new CPlane(p1, p2, p3);
		}

		/// <summary>
		/// Copies the angle, the side and the plane from the other edge without rebuilding them
		/// from this edge's own end points, then copies the edge properties.
		/// </summary>
		public void InitAusmittlungEdge(CAusmittlungEdge pOther)
		{
			Winkel = pOther.Winkel;

			NeigungRechts = pOther.NeigungRechts;

			pPlane = new CPlane(pOther.pPlane);

			pEdge.CopyEigenschaftenFrom(pOther.pEdge);
		}
	}
}
