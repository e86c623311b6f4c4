/*
 * Tests whether a polygon's edges flagged "First" all lie at one height below that of its edges
 * flagged "Traufe", each group being level within 0.01 of its first vertex.
 */
using ObbeNex;
using FenbeVan.BasePolygon;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
	public class CTrogdachHelper
	{
		#region PRIVATE MEMBERS

		/// <summary>
		/// Compares the z of every vertex with the first vertex's z. For example, 3.000, 3.008 and
		/// 2.995 pass, while 3.02 fails.
		/// </summary>
		private static bool GetHoehe (List<CEdge> Array, out double Hoehe)
		{
			Hoehe = 0.0;

			if (Array.Count == 0)
				return false;

			for (int i = 0; i < Array.Count; i++)
			{
				CEdge pEdge = Array[i];

				for (int j = 0; j < pEdge.Vertices.Length; j++)
				{
					CVertex pVertex = pEdge.Vertices[j];

					if (i == 0 && j == 0)
						Hoehe = pVertex.z;
					else if (Math.Abs (pVertex.z - Hoehe) > 0.01)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Ignores the level check: it returns 0.0 for an empty list and otherwise the first
		/// vertex's z.
		/// </summary>
		public static double GetHoehe (List<CEdge> Array)
		{
			double h;

			GetHoehe (Array, out h);

			return h;
		}

		private static bool GetHoehe (out double Hoehe, CPolygon pPolygon, string Name)
		{
			Hoehe = 0.0;

			if (pPolygon == null)
				return false;

			List<CEdge> Array = new List<CEdge> ();

			for (int i = 0; i < pPolygon.Edges.Count; i++)
			{
				CEdge pEdge = pPolygon.Edges[i];

				if (pEdge.IstEigenschaft (Name))
				{
					Array.Add (pEdge);
				}
			}

			return GetHoehe (Array, out Hoehe);
		}

		public static bool IstTrogdachTeilflaeche (CPolygon pPolygon)
		{
			double Traufe;

			if (!GetHoehe (out Traufe, pPolygon, "Traufe"))
				return false;

			double First;

			if (!GetHoehe (out First, pPolygon, "First"))
				return false;

			// For example, Traufe 5.0 and First 3.0 give true.
			return (First < Traufe);
		}

		#endregion PRIVATE MEMBERS
	}
}
