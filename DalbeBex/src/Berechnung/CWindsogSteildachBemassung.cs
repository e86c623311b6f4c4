/*
 * Models one roof dimension as two copied vertices plus a kind and an extra label, and decides
 * whether that dimension is needed for a polygon set. WirdBenoetigt tries four geometric tests in
 * turn and stops at the first match. Points count as equal when their GetLaenge2D distance is
 * below 0.01. Further helpers support the drawing step: they find the base edge, spot duplicate
 * base-line dimensions, order the endpoints along an edge, and add the dimension to the drawing.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CWindsogSteildachBemassung
    {
        public T_WindsogSteildachBemassung_Art Art;
        /// <summary>
        /// The constructor copies coordinates into these vertices, so changes such as the swap in
        /// NormiereBemassung never touch the caller's vertices.
        /// </summary>
        public CVertex v1 = new CVertex();
        public CVertex v2 = new CVertex();
        public string ZusatztextBemassung;

        public CWindsogSteildachBemassung(CVertex _v1, CVertex _v2, T_WindsogSteildachBemassung_Art _Art, string _ZusatztextBemassung = "")
        {
            v1.CopyKoordinaten(_v1);
            v2.CopyKoordinaten(_v2);
            Art = _Art;
            ZusatztextBemassung = _ZusatztextBemassung;
        }

        /// <summary>
        /// This shared tolerance of 0.01 is used by every matching test below, so changing it
        /// affects all of them.
        /// </summary>
        private static bool LiegtInDerNaehe(CVertex v1, CVertex v2)
        {
            if (Math.Abs(v1.GetLaenge2D(v2)) < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// The dimension matches an edge when GetFusspunkt of the edge's endpoints, flattened to z
        /// = 0, lands on v1 and v2 in either order.
        /// </summary>
        private static bool Wird_Benoetigt_FuerKanteMassDirekt(CVertex v1, CVertex v2, CEdge pEdge)
        {
            CEdge tef_edge = new CEdge(v1, v2);
            CVertex p1 = pEdge.p1;
            CVertex p2 = pEdge.p2;
            CVertex o1 = tef_edge.GetFusspunkt(new CVertex(p1.x, p1.y, 0));
            CVertex o2 = tef_edge.GetFusspunkt(new CVertex(p2.x, p2.y, 0));
            if (LiegtInDerNaehe(v1, o1) && LiegtInDerNaehe(v2, o2))
                return true;
            if (LiegtInDerNaehe(v1, o2) && LiegtInDerNaehe(v2, o1))
                return true;
            return false;
        }

        private static bool Wird_Benoetigt_FuerKanteMassDirekt(CVertex v1, CVertex v2, CPolygonSet PolygonSet)
        {
            foreach (CEdge pEdge in PolygonSet.Edges)
            {
                if (Wird_Benoetigt_FuerKanteMassDirekt(v1, v2, pEdge))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The dimension spans the gap between two edges when its line meets one edge at v1 and the
        /// other at v2, in either order. It does not match if either intersection is null.
        /// </summary>
        private static bool Wird_Benoetigt_FuerAbstandKanten(CVertex v1, CVertex v2, CEdge pEdge1, CEdge pEdge2)
        {
            CEdge tef_edge = new CEdge(v1, v2);
            CVertex p1 = tef_edge.Schnittpunkt(pEdge1, true);
            CVertex p2 = tef_edge.Schnittpunkt(pEdge2, true);
            if (p1 != null && p2 != null)
            {
                if (LiegtInDerNaehe(v1, p1) && LiegtInDerNaehe(v2, p2))
                    return true;
                if (LiegtInDerNaehe(v1, p2) && LiegtInDerNaehe(v2, p1))
                    return true;
            }
            return false;
        }
        private static bool Wird_Benoetigt_FuerAbstandKanten(CVertex v1, CVertex v2, CPolygonSet PolygonSet)
        {
            for (int i = 0; i < PolygonSet.Edges.Count; i++)
            {
                CEdge pEdge1 = PolygonSet.Edges[i];
                // Starting j at i + 1 tests each unordered pair of edges once and never pairs an
                // edge with itself.
                for (int j = i + 1; j < PolygonSet.Edges.Count; j++)
                {
                    CEdge pEdge2 = PolygonSet.Edges[j];
                    if (Wird_Benoetigt_FuerAbstandKanten(v1, v2, pEdge1, pEdge2))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only v2 is compared with the intersection point, so this test depends on the direction
        /// of the dimension.
        /// </summary>
        private static bool Wird_Benoetigt_FuerAbstandGeradeUndSchnittpunkt(CVertex v1, CVertex v2, CPolygonSet PolygonSet)
        {
            CEdge tef_edge = new CEdge(v1, v2);

            foreach (CEdge pEdge in PolygonSet.Edges)
            {
                CVertex p = pEdge.Schnittpunkt(tef_edge, true);
                if (p != null)
                {
                    if (LiegtInDerNaehe(v2, p))
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Adds the parameter lambda at which x3 lies between x1 and x2, for example x1 = 0, x2 =
        /// 2, x3 = 1 gives 0.5. An axis whose span is at most 0.00001 is skipped because it would
        /// divide by nearly zero.
        /// </summary>
        private static void AddLambda(List<double> Array, double x1, double x2, double x3)
        {
            double nen = x2 - x1;
            if (Math.Abs(nen) <= 0.00001)
                return;
            Array.Add((x3 - x1) / nen);
        }

        private static bool AlleWerteGleich(List<double> Array)
        {
            // An empty list counts as "not equal", although PunktLiegtAufGerade already returns
            // before this case arises.
            if (Array.Count == 0)
                return false;
            double lambda = Array[0];
            for (int i = 1; i < Array.Count; i++)
            {
                double item = Array[i];
                if (Math.Abs(lambda - item) > 0.00001)
                    return false;
            }
            return true;
        }
        private static bool PasstLambda(double Lambda, double x1, double x2, double x3)
        {
            double temp = x1 + Lambda * (x2 - x1);
            if (Math.Abs(temp - x3) > 0.0001)
                return false;
            return true;
        }
        /// <summary>
        /// Tests whether v lies on the infinite line through the edge, because lambda is not
        /// limited to 0..1. For example, p1 = (0,0,0), p2 = (2,0,0) and v = (1,0,0) give lambda 0.5
        /// from x, while y and z are skipped. The later checks then give 0 on y and z, which is
        /// true. With v = (1,1,0) the y check expects 0 but finds 1, which is false.
        /// </summary>
        public static bool PunktLiegtAufGerade(CEdge pEdge, CVertex v)
        {
            CVertex p1 = pEdge.p1;
            CVertex p2 = pEdge.p2;

            List<double> array = new List<double>();

            AddLambda(array, p1.x, p2.x, v.x);
            AddLambda(array, p1.y, p2.y, v.y);
            AddLambda(array, p1.z, p2.z, v.z);
            // For a zero-length edge every axis is skipped, so the point is never treated as lying
            // on it.
            if (array.Count == 0)
                return false;
            if (!AlleWerteGleich(array))
                return false;
            double lambda = array[0];

            // Re-checking every axis also covers the skipped ones, where v must equal p1 within
            // 0.0001.
            if (!PasstLambda(lambda, p1.x, p2.x, v.x))
                return false;

            if (!PasstLambda(lambda, p1.y, p2.y, v.y))
                return false;

            if (!PasstLambda(lambda, p1.z, p2.z, v.z))
                return false;
            return true;
        }

        /// <summary>
        /// Matches the distance from a polygon vertex to an edge line. One endpoint must equal the
        /// vertex and the other must equal its foot point on an edge whose line holds v1 or v2. The
        /// cost grows with the number of vertices times edges.
        /// </summary>
        private static bool Wird_Benoetigt_FuerAbstandPunktUndGerade(CVertex v1, CVertex v2, CPolygonSet PolygonSet)
        {
            foreach (CVertex v in PolygonSet.Vertices)
            {
                foreach (CEdge pEdge in PolygonSet.Edges)
                {
                    if (PunktLiegtAufGerade(pEdge, v1) || PunktLiegtAufGerade(pEdge, v2))
                    {
                        CVertex p = pEdge.GetFusspunkt(v);
                        if (LiegtInDerNaehe(v1, v) && LiegtInDerNaehe(v2, p))
                            return true;
                        if (LiegtInDerNaehe(v2, v) && LiegtInDerNaehe(v1, p))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The tests run from cheapest to most expensive and return as soon as one matches.
        /// </summary>
        public bool WirdBenoetigt(CPolygonSet PolygonSet)
        {
            if (Wird_Benoetigt_FuerKanteMassDirekt(v1, v2, PolygonSet))
                return true;
            if (Wird_Benoetigt_FuerAbstandKanten(v1, v2, PolygonSet))
                return true;
            if (Wird_Benoetigt_FuerAbstandGeradeUndSchnittpunkt(v1, v2, PolygonSet))
                return true;
            if (Wird_Benoetigt_FuerAbstandPunktUndGerade(v1, v2, PolygonSet))
                return true;
            return false;
        }

        /// <summary>
        /// Two dimensions are similar when they have the same Art and their endpoints match within
        /// 0.01 in either order. The lists use this check to reject duplicates.
        /// </summary>
        public bool IstAehnlich(CWindsogSteildachBemassung pOther)
        {
            if (Art != pOther.Art)
                return false;

            if (LiegtInDerNaehe(v1, pOther.v1))
                if (LiegtInDerNaehe(v2, pOther.v2))
                    return true;

            if (LiegtInDerNaehe(v1, pOther.v2))
                if (LiegtInDerNaehe(v2, pOther.v1))
                    return true;
            return false;
        }

        /// <summary>
        /// Projects the endpoints of the first dimension onto the line of the second. It returns
        /// true if the foot points hit the second dimension's endpoints, so a parallel dimension
        /// shifted sideways counts as the same measure.
        /// </summary>
        private static bool IstGleichesMass(CVertex M1V1, CVertex M1V2, CVertex M2V1, CVertex M2V2)
        {
            CEdge edg2 = new CEdge(M2V1, M2V2);
            CVertex Fusspunkt1 = edg2.GetFusspunkt(M1V1);
            CVertex Fusspunkt2 = edg2.GetFusspunkt(M1V2);

            if (LiegtInDerNaehe(M2V1, Fusspunkt1))
                if (LiegtInDerNaehe(M2V2, Fusspunkt2))
                    return true;
            if (LiegtInDerNaehe(M2V1, Fusspunkt2))
                if (LiegtInDerNaehe(M2V2, Fusspunkt1))
                    return true;
            return false;
        }
        private static bool Ist_Art_MassAnGrunsdlinie(
            T_WindsogSteildachBemassung_Art Art)
        {
            if (Art == T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie_FussoderGratLinie)
                return true;
            if (Art == T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie_GebaeudeKante)
                return true;
            return false;
        }


        /// <summary>
        /// Returns the first edge whose line holds both points and that has an endpoint within
        /// 0.001 of v1 or v2, or null. This tolerance is tighter than the 0.01 used by
        /// LiegtInDerNaehe.
        /// </summary>
        public static CEdge GetBasisEdge(CPolygonSet PolygonSet, CVertex v1, CVertex v2)
        {
            foreach (CEdge pEdge in PolygonSet.Edges)
            {
                CVertex p1 = pEdge.p1;
                CVertex p2 = pEdge.p2;
                if (PunktLiegtAufGerade(pEdge, v1) && PunktLiegtAufGerade(pEdge, v2))
                {
                    if (p1.GetLaenge2D(v1) < 0.001 ||
                        p2.GetLaenge2D(v1) < 0.001 ||
                        p1.GetLaenge2D(v2) < 0.001 ||
                        p2.GetLaenge2D(v2) < 0.001)
                        return pEdge;
                }
            }
            return null;
        }
        /// <summary>
        /// Only existing entries of the two base-line kinds that have a base edge in
        /// ParentPolygonSet are compared. Other kinds never block a new dimension.
        /// </summary>
        public static bool HabeBereitsMassAnGrundlinie(CPolygonSet ParentPolygonSet, CWindsogSteildachBemassung pBemassung, CWindsogSteildachBemassungBaseArray Array)
        {
            foreach (CWindsogSteildachBemassung pVorhandeneBemassung in Array)
            {
                if (Ist_Art_MassAnGrunsdlinie(pVorhandeneBemassung.Art))
                    if (GetBasisEdge(ParentPolygonSet, pVorhandeneBemassung.v1, pVorhandeneBemassung.v2) != null)
                    {
                        if (IstGleichesMass(pBemassung.v1, pBemassung.v2, pVorhandeneBemassung.v1, pVorhandeneBemassung.v2))
                            return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Orders the endpoints by the parameter that GetFusspunkt gives along pEdge, so v1 ends up
        /// at the smaller value. The swap goes through a temporary vertex because CopyKoordinaten
        /// overwrites in place.
        /// </summary>
        public void NormiereBemassung(CEdge pEdge)
        {
            double ef1;
            pEdge.GetFusspunkt(v1, out ef1);
            double ef2;
            pEdge.GetFusspunkt(v2, out ef2);
            if (ef1 > ef2)
            {
                CVertex tmp = new CVertex();
                tmp.CopyKoordinaten(v1);
                v1.CopyKoordinaten(v2);
                v2.CopyKoordinaten(tmp);
            }
        }

        public double GetLaenge()
        {
            double ret = v1.GetLaenge(v2);
            // Rounding to three decimals keeps the length comparison used for sorting stable
            // against small floating-point noise.
            ObbeNex.CRunden.RundeAufNachkommastellen(ref ret, 3);
            return ret;
        }

        public void EinfuegenMassInZeichnung(CPolygonSet PolygonSet)
        {
            // The drawn dimension drops z and uses only x and y, while GetLaenge measures with
            // v1.GetLaenge.
            CVertex tef_v1 = new CVertex(this.v1.x, this.v1.y, 0);
            CVertex tef_v2 = new CVertex(this.v2.x, this.v2.y, 0);
            CEdge edge = new CEdge(tef_v1, tef_v2);
            CBemassung pBemassung = new CBemassung(edge);

            pBemassung.ZusatzText = this.ZusatztextBemassung;
            PolygonSet.Bemassung.Add(pBemassung);
        }

    };
}
