/*
 * Decides whether a roof polygon is a trough-shaped part from the z values of its edges. Edges
 * tagged "First" and edges tagged "Traufe" must each lie at one common height, and the "First"
 * height must be below the "Traufe" height. The private GetHoehe overloads filter the edges by
 * property name and check that they are level.
 */
using FenbeVan.BasePolygon;
using System;
using System.Collections.Generic;

namespace FenbeVan.DachTypen
{
    public class CTrogdachHelper
    {
        /// <summary>
        /// Takes the first vertex of the first edge as the reference and succeeds only if every
        /// other vertex z lies within 0.01 of it. For example, z values 3.00, 3.005 and 3.02 fail
        /// on the third. On failure Hoehe keeps the reference value, and an empty list leaves it at
        /// 0.
        /// </summary>
        static bool GetHoehe(List<FenbeVan.BasePolygon.CEdge> Array, ref double Hoehe)
        {
            Hoehe = 0;
            if (Array.Count == 0) 
            {
                return false;
            }
            for (int i = 0; i < Array.Count; i++)
            {
                var e = Array[i];
                for (int j = 0; j < e.Vertices.Length; j++)
                {
                    var vertex = e.Vertices[j];
                    if (i == 0 && j == 0)
                    {
                        Hoehe = vertex.z;
                    }
                    else
                    {
                        if (Math.Abs(vertex.z - Hoehe) > 0.01)
                        {                            
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Discards the levelness result, so uneven edges still yield the first vertex's z, and an
        /// empty list yields 0.
        /// </summary>
        public static double GetHoehe(List<FenbeVan.BasePolygon.CEdge> Array)
        {
            double ret = 0;
            GetHoehe(Array, ref ret);
            return ret;
        }
        
        /// <summary>
        /// Returns false for a null polygon, and also when no edge carries the property Name,
        /// because the empty list then fails the height check.
        /// </summary>
        static bool GetHoehe(ref double Hoehe, CPolygon pPolygon, string Name)
        {
            List<FenbeVan.BasePolygon.CEdge> edges = new List<FenbeVan.BasePolygon.CEdge>();
            if (pPolygon == null)
                return false;
            for (int i = 0; i < pPolygon.Edges.Count; i++)
            {
                var e = pPolygon.Edges[i];
                if (e.IstEigenschaft(Name))
                {
                    edges.Add(e);
                }
            }
            return GetHoehe(edges, ref Hoehe);
        }

        public static bool IstTrogdachTeilflaeche(FenbeVan.BasePolygon.CPolygon pPolygon)
        {
            double Traufhoehe = 0;
            double Firsthoehe = 0;
            if (GetHoehe(ref Traufhoehe, pPolygon, "Traufe") == false)
            {
                return false;
            }
            if (GetHoehe(ref Firsthoehe, pPolygon, "First") == false)
            {
                return false;
            }
            // The comparison is strict, so equal heights do not count as a trough.
            return (Firsthoehe < Traufhoehe);
        }

        /// <summary>
        /// True if any roof-surface polygon in the set contains pEdge (found with IndexOf) and that
        /// polygon passes IstTrogdachTeilflaeche.
        /// </summary>
        bool GehoertZuTrogdachTeilflaeche(CPolygonSet pPolygonSet, CEdge pEdge)
        {
            for (int i = 0; i < pPolygonSet.Polygone.Count; i++)
            {
                var p = pPolygonSet.Polygone[i];
                if (CEigenschaftenNamen.IstDachflaeche(p))
                {
                    if (p.Edges.IndexOf(pEdge) >= 0)
                    {
                        if (IstTrogdachTeilflaeche(p))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
