/*
 * Base class for wind suction calculation types. Subclasses implement AnlegenBereiche and
 * BerechneCPE, and use the protected helpers here to split a roof surface along one edge into
 * named regions (F1, G, F2 and parallel strips), each appended to the object's BereichArray. Every
 * public entry first tests whether the object's outline is rectangular and then runs a rectangular
 * or a non-rectangular variant. Both variants build a four-corner polygon that can overshoot by
 * GrosseZahlBereich and pass it to SetNEck together with an outline (full or clipped to the edge's
 * surroundings) and the GPC cutouts. At corners that need it, regions are lengthened past the
 * corner, and on cutout edges the corner type is read inverted. The static lookups further down
 * search the norm roof type's Traufe, First and Grat edges for widths such as BreiteK and for
 * choosing cpe tables.
 */
using ObbeNex;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using System;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    /// <summary>
    /// Subclasses pass Haupttyp, Bezeichnung and BerechnungsName through the constructor. The
    /// helpers below always append new regions to
    /// pKantenBerechnung.pBerechnungsObject.BereichArray, so the order of calls decides the order
    /// of the regions.
    /// </summary>
    public abstract class CBaseWindsogBerechnungsTyp
    {
        /// <summary>
        /// The three strings are stored as given; nothing in this class reads them.
        /// </summary>
        public string Haupttyp;
        public string Bezeichnung;
        public string BerechnungsName;

        /// <summary>
        /// Implementations create the regions for one edge calculation; the protected
        /// AnlegenBereich, AnlegenBereichStreifen and AnlegenBereicheFG helpers are the building
        /// blocks offered here.
        /// </summary>
        public abstract void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung);
        /// <summary>
        /// Computes the cpe for a region created earlier;
        /// BerechneCPE_SchlechtesterFallAnhandDachneigung below is one helper available for it.
        /// </summary>
        public abstract void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich);
        /// <summary>
        /// When false, every AnlegenBereich helper still creates and registers the region (strips
        /// also get SetStreifenInfo), but it skips all geometry, all dimensions and SetNEck.
        /// </summary>
        public bool BenoetigeGPCPolygon = true;

        public CBaseWindsogBerechnungsTyp(string _Haupttyp, string _Bezeichnung, string _BerechnungsName)
        {
            Haupttyp = _Haupttyp;
            Bezeichnung = _Bezeichnung;
            BerechnungsName = _BerechnungsName;
        }

        /// <summary>
        /// Overshoot distance in drawing units. Helper polygons are pushed this far past an edge or
        /// corner so that they extend beyond any roof smaller than this, and the outline handed to
        /// SetNEck bounds the result.
        /// </summary>
        public const double GrosseZahlBereich = 10000;

        /// <summary>
        /// Writes into pParallelVertex1 and pParallelVertex2 the ends of a copy of pEdge shifted by
        /// Abstand toward the inside of the surface. Callers build an edge from these two vertices
        /// beforehand and rely on CopyKoordinaten changing them in place.
        /// </summary>
        private static void GetParalleleLinie(double Abstand,
                                              CVertex pParallelVertex1,
                                              CVertex pParallelVertex2,
                                              CEdge pEdge,
                                              CBerechnungsObject pBerechnungsObject)
        {
            CVertex LV1 = pEdge.p1;
            CVertex LV2 = pEdge.p2;
            // An edge of a cutout has the surface on its other side, so the inside test below is
            // inverted for it.
            bool bKanteGehoertZuAbzugsflaeche = pBerechnungsObject.Abzugsflaechen.Edges.IndexOf(pEdge) >= 0;

            // HM is a small probe distance: the test edge lies only 0.1 from pEdge, so it checks
            // the area right next to it.
            double HM = 0.1;
            CVertex LeftHelperVertex1 = CVertex.DrehePunkt2D(LV1, LV2, HM, -Math.PI / 2);
            CVertex RightHelperVertex2 = CVertex.DrehePunkt2D(LV2, LV1, HM, +Math.PI / 2);

            CVertex RightHelperVertex1 = CVertex.DrehePunkt2D(LV1, LV2, HM, +Math.PI / 2); ;
            CVertex LeftHelperVertex2 = CVertex.DrehePunkt2D(LV2, LV1, HM, -Math.PI / 2);

            // The two points are rotated from opposite ends of the edge, so the opposite angle
            // signs place both on the same side; together they form the test edge.
            CEdge LefthelperEdge = new CEdge(LeftHelperVertex1, RightHelperVertex2);

            // If Enthaelt reports the test edge inside the polygon, the parallel is built with the
            // same rotations at distance Abstand. Otherwise the opposite rotations put it on the
            // other side.
            bool bRightSite = pBerechnungsObject.pPolygon.Enthaelt(LefthelperEdge);
            if (bKanteGehoertZuAbzugsflaeche) bRightSite = !bRightSite;
            if (bRightSite)
            {
                LeftHelperVertex1 = CVertex.DrehePunkt2D(LV1, LV2, Abstand, -Math.PI / 2);
                RightHelperVertex2 = CVertex.DrehePunkt2D(LV2, LV1, Abstand, +Math.PI / 2);
                pParallelVertex1.CopyKoordinaten(LeftHelperVertex1);
                pParallelVertex2.CopyKoordinaten(RightHelperVertex2);
            }
            else
            {
                RightHelperVertex1 = CVertex.DrehePunkt2D(LV1, LV2, Abstand, +Math.PI / 2); ;
                LeftHelperVertex2 = CVertex.DrehePunkt2D(LV2, LV1, Abstand, -Math.PI / 2);
                pParallelVertex1.CopyKoordinaten(RightHelperVertex1);
                pParallelVertex2.CopyKoordinaten(LeftHelperVertex2);
            }
        }

        /// <summary>
        /// For the polygon edge joining pVertex1 and pVertex2, returns that edge as pCurEdge, its
        /// neighbour at pVertex1 as pLastEdge and its neighbour at pVertex2 as pNextEdge. Example:
        /// square A-B-C-D with pVertex1 = B and pVertex2 = C gives last AB, current BC and next CD.
        /// </summary>
        private static bool GetEdges(CPolygon pPolygon,
                                     CVertex pVertex1,
                                     CVertex pVertex2,
                                     out CEdge pLastEdge,
                                     out CEdge pCurEdge,
                                     out CEdge pNextEdge)
        {
            List<CEdge> EdgeArray1 = new List<CEdge>();
            List<CEdge> EdgeArray2 = new List<CEdge>();

            pCurEdge = null;
            pLastEdge = null;
            pNextEdge = null;

            for (int i = 0; i < pPolygon.Edges.Count; i++)
            {
                CEdge pEdge = pPolygon.Edges[i];
                if (pEdge.IndexOf(pVertex1) >= 0) EdgeArray1.Add(pEdge);
                if (pEdge.IndexOf(pVertex2) >= 0) EdgeArray2.Add(pEdge);
            }
            // A vertex of a closed polygon touches exactly two edges. Any other count means this
            // polygon does not hold both vertices that way, and returning false lets the caller
            // try another polygon.
            if (EdgeArray1.Count != 2) return false;
            if (EdgeArray2.Count != 2) return false;

            // The edge found in both lists joins the two vertices; removing it leaves exactly one
            // other neighbour at each vertex.
            for (int i = 0; i < EdgeArray1.Count; i++)
            {
                int Index = EdgeArray2.IndexOf(EdgeArray1[i]);
                if (Index >= 0)
                {
                    pCurEdge = EdgeArray1[i];
                    EdgeArray1.RemoveAt(i);
                    EdgeArray2.RemoveAt(Index);
                    break;
                }
            }
            // Two entries remain only when the vertices share no edge; all outs are then still
            // null.
            if (EdgeArray1.Count != 1) return false;
            if (EdgeArray2.Count != 1) return false;
            pLastEdge = EdgeArray1[0];
            pNextEdge = EdgeArray2[0];
            return true;
        }

        /// <summary>
        /// Tries the object's main polygon first and then each cutout polygon, and returns the
        /// first match. When nothing matches, all three outs are null.
        /// </summary>
        private static bool GetEdges(CBerechnungsObject pBerechnungsObject, CVertex pVertex1, CVertex pVertex2, out CEdge pLastEdge, out CEdge pCurEdge, out CEdge pNextEdge)
        {
            if (GetEdges(pBerechnungsObject.pPolygon, pVertex1, pVertex2, out pLastEdge, out pCurEdge, out pNextEdge)) return true;
            foreach (CPolygon pPolygon in pBerechnungsObject.Abzugsflaechen.Polygone)
            {
                if (GetEdges(pPolygon, pVertex1, pVertex2, out pLastEdge, out pCurEdge, out pNextEdge)) return true;
            }
            return false;
        }

        /// <summary>
        /// Puts into Result the point at distance Entfernung from pVertex along pEdge, toward its
        /// other endpoint; a negative Entfernung goes the opposite way. Example: with the other end
        /// 5 away, Entfernung 1 gives fraction 0.2, and Entfernung -10000 gives fraction -2000, far
        /// behind pVertex.
        /// </summary>
        private static void GetRichtung(CVertex Result, CVertex pVertex, CEdge pEdge, double Entfernung)
        {
            CVertex helperVertex = new CVertex();
            // helperEdge is built before helperVertex has coordinates and reads them after
            // CopyKoordinaten below.
            CEdge helperEdge = new CEdge(pVertex, helperVertex);
            // If pVertex is neither endpoint, p1 is taken as the other end.
            if (pEdge.p1 == pVertex) helperVertex.CopyKoordinaten(pEdge.p2);
            else helperVertex.CopyKoordinaten(pEdge.p1);
            // For an edge shorter than 0.0001 the division is skipped, and Result becomes the
            // other endpoint whatever Entfernung is.
            if (helperEdge.GetLaenge() < 0.0001) Result.CopyKoordinaten(helperVertex);
            else Result.CopyKoordinaten(helperEdge.GetPointOnEdge(Entfernung / helperEdge.GetLaenge()));
        }

        /// <summary>
        /// 2D variant that writes only x and y of the same point into v, for building
        /// CClipperPolygon corners.
        /// </summary>
        private static void GetRichtung(CVector2D v, CVertex pVertex, CEdge pEdge, double Entfernung)
        {
            CVertex vResult = new CVertex();
            GetRichtung(vResult, pVertex, pEdge, Entfernung);
            v.x = vResult.x;
            v.y = vResult.y;
        }

        /// <summary>
        /// Tells whether a region must be lengthened past this corner. On outline edges that is an
        /// Inneneck; on cutout edges the corner types are read the other way round, so an
        /// Aussenecke counts.
        /// </summary>
        private static bool NeedVerlaengerungFuerInneneck(CVertex pVertex, bool bKanteGehoertZuAbzugsflaeche)
        {
            return bKanteGehoertZuAbzugsflaeche ? pVertex.Inneneck == T_EckTyp.Aussenecke : pVertex.Inneneck == T_EckTyp.Inneneck;
        }
        
        /// <summary>
        /// Sets v to the far point that, together with pVertex, forms the side of the helper quad
        /// at pVertex. pEdge is the neighbouring edge at pVertex, and pOtherVertex is the other end
        /// of the edge being processed.
        /// </summary>
        private static void ModusNichtRechtwinklig_GetWeitWeg(CVertex pVertex,
                                                              CVertex pOtherVertex,
                                                              CVector2D v,
                                                              CEdge pEdge,
                                                              bool bKanteGehoertZuAbzugsflaeche)
        {
            // At a corner that needs lengthening, the side follows the angle bisector but points
            // away. Points 1 unit along both edges give a midpoint inside the angle, and
            // -GrosseZahlBereich along pVertex→midpoint lands 10000 behind pVertex. Example: edges
            // along +x and +y give midpoint (0.5, 0.5) and a far point near (-7071, -7071)
            // relative to pVertex.
            if (NeedVerlaengerungFuerInneneck(pVertex, bKanteGehoertZuAbzugsflaeche))
            {
                CEdge pLastEdge = new CEdge(pVertex, pOtherVertex);

                CVertex VLastVertex = new CVertex();
                CVertex vCurVertex = new CVertex();
                // pCurEdge is created from the two still empty vertices and is read only after
                // GetRichtung has filled them.
                CEdge pCurEdge = new CEdge(VLastVertex, vCurVertex);

                GetRichtung(VLastVertex, pVertex, pEdge, 1);
                GetRichtung(vCurVertex, pVertex, pLastEdge, 1);

                CVertex Point = pCurEdge.GetPointOnEdge(0.5);
                CEdge LocalEdge = new CEdge(pVertex, Point);
                GetRichtung(v, pVertex, LocalEdge, -GrosseZahlBereich);
            }
            else
            {
                // Otherwise the side simply follows the neighbouring edge for GrosseZahlBereich.
                GetRichtung(v, pVertex, pEdge, GrosseZahlBereich);
            }
        }


        /// <summary>
        /// Restricts the outline to the part in front of the edge pVertex1–pVertex2. A quad runs
        /// from the two vertices out to far points along the neighbouring edges (or away from them,
        /// at corners that need lengthening) and is combined with the outline by Clip_Int.
        /// </summary>
        private static CClipperPolygon ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(CBerechnungsObject pBerechnungsObject, CVertex pVertex1, CVertex pVertex2)
        {

            CEdge pLastEdge;
            CEdge pNextEdge;
            CEdge pCurEdge;
            // Falls back to the unclipped outline when the vertices form no edge in the main
            // polygon or any cutout.
            if (!GetEdges(pBerechnungsObject, pVertex1, pVertex2, out pLastEdge, out pCurEdge, out pNextEdge)) return pBerechnungsObject.UmrissPolygon;
            // One side test for this edge decides how the corners at both ends are read in
            // NeedVerlaengerungFuerInneneck.
            bool bKanteGehoertZuAbzugsflaeche = pBerechnungsObject.Abzugsflaechen.Edges.IndexOf(pCurEdge) >= 0;

            CVector2D vVertex1 = new CVector2D();
            CVector2D vVertex2 = new CVector2D();
            CVector2D vVertex1_2 = new CVector2D();
            CVector2D vVertex2_1 = new CVector2D();


            List<CVector2D> Polygon = new List<CVector2D>();

            vVertex1.x = pVertex1.x;
            vVertex1.y = pVertex1.y;
            vVertex2.x = pVertex2.x;
            vVertex2.y = pVertex2.y;

            // The names cross: vVertex1_2 is the far point from pVertex2 (via pNextEdge) and
            // vVertex2_1 the one from pVertex1 (via pLastEdge). This makes V1, V2, far(V2),
            // far(V1) go round the quad.
            ModusNichtRechtwinklig_GetWeitWeg(pVertex2, pVertex1, vVertex1_2, pNextEdge, bKanteGehoertZuAbzugsflaeche);
            ModusNichtRechtwinklig_GetWeitWeg(pVertex1, pVertex2, vVertex2_1, pLastEdge, bKanteGehoertZuAbzugsflaeche);

            Polygon.Add(vVertex1);
            Polygon.Add(vVertex2);
            Polygon.Add(vVertex1_2);
            Polygon.Add(vVertex2_1);

            CClipperPolygon clip2 = new CClipperPolygon(Polygon);
            // The clipped result serves only the region being created;
            // pBerechnungsObject.UmrissPolygon itself is only read here.
            return CClipperPolygon.Clip_Int(pBerechnungsObject.UmrissPolygon, clip2);
        }

        private static CClipperPolygon ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(CBerechnungsObject pBerechnungsObject, CEdge pEdge)
        {
            return ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pEdge.p1, pEdge.p2);
        }

        /// <summary>
        /// Rectangular-mode outline for single regions. Only when pVertex1 is an Aussenecke is the
        /// outline cut to the band swept from the edge pVertex1–pVertex2 along the neighbouring
        /// edge at pVertex1. Any other corner type, or vertices that form no edge, return the full
        /// outline; the corner type of pVertex2 is not checked.
        /// </summary>
        private static CClipperPolygon ModusRechtwinklig_CreateUmrissPolygon_AnhandAussenecke(CBerechnungsObject pBerechnungsObject, CVertex pVertex1, CVertex pVertex2)
        {
            if (pVertex1.Inneneck != T_EckTyp.Aussenecke) return pBerechnungsObject.UmrissPolygon;
            CEdge pLastEdge;
            CEdge pNextEdge;
            CEdge pCurEdge;
            if (!GetEdges(pBerechnungsObject, pVertex1, pVertex2, out pLastEdge, out pCurEdge, out pNextEdge)) return pBerechnungsObject.UmrissPolygon;

            CVertex vVertex1 = new CVertex();
            CVertex vVertex2 = new CVertex();
            CVertex vVertex1_2 = new CVertex();
            CVertex vVertex2_1 = new CVertex();

            vVertex1.CopyKoordinaten(pVertex1);
            vVertex2.CopyKoordinaten(pVertex2);
            // The direction of pLastEdge is negated when that edge ends at pVertex1, so that it
            // always points from pVertex1 along pLastEdge. Example: square A-B-C-D with pVertex1 =
            // B, pVertex2 = C and AB stored ending at B: the vector points B→A, and the band over
            // BC is swept toward A.
            CVertex cVec = pLastEdge.GetRichtung(true);
            if (pLastEdge.p2 == pVertex1)
            {
                cVec.x = -cVec.x;
                cVec.y = -cVec.y;
                cVec.z = -cVec.z;
            }
            vVertex1_2.CopyKoordinaten(vVertex1);
            // Both far corners move by the same vector, so the band is a parallelogram 10000 long
            // whose sides run parallel to pLastEdge.
            vVertex1_2.AddRichtungsVektor(GrosseZahlBereich, cVec);
            vVertex2_1.CopyKoordinaten(vVertex2);
            vVertex2_1.AddRichtungsVektor(GrosseZahlBereich, cVec);

            CClipperPolygon Gross = new CClipperPolygon(new List<CVector2D>()
            {
                new CVector2D(vVertex1.x, vVertex1.y),
                new CVector2D(vVertex2.x, vVertex2.y),
                new CVector2D(vVertex2_1.x, vVertex2_1.y),
                new CVector2D(vVertex1_2.x, vVertex1_2.y)
            });

            return CClipperPolygon.Clip_Int(pBerechnungsObject.UmrissPolygon, Gross);
        }


        /// <summary>
        /// In rectangular mode, strips and Start/Ende regions are bounded by the object's full
        /// outline; the vertices are not used.
        /// </summary>
        private static CClipperPolygon ModusRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(CBerechnungsObject pBerechnungsObject, CVertex pVertex1, CVertex pVertex2)
        {
            return pBerechnungsObject.UmrissPolygon;
        }

        private static CClipperPolygon ModusRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(CBerechnungsObject pBerechnungsObject, CEdge pEdge)
        {
            return ModusRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pEdge.p1, pEdge.p2);
        }

        /// <summary>
        /// The mode is chosen from the object's whole UmrissPolygon, not from the single edge, so
        /// all regions of one object take the same branch while its outline is unchanged.
        /// </summary>
        private static bool FlaecheIstRechtwinklig(CClipperPolygon clipper)
        {
            return clipper.FlaecheIstRechtwinklig();
        }

        private static bool FlaecheIstRechtwinklig(CKantenBerechnung pKantenBerechnung)
        {
            return FlaecheIstRechtwinklig(pKantenBerechnung.pBerechnungsObject.UmrissPolygon);
        }

        /// <summary>
        /// Creates a region of depth Breite that runs Laenge from pVertex1 toward pVertex2; swap
        /// the vertices to start at the other end.
        /// </summary>
        protected void AnlegenBereich(CVertex pVertex1,
                                      CVertex pVertex2,
                                      double Laenge,
                                      double Breite,
                                      string Name,
                                      CKantenBerechnung pKantenBerechnung,
                                      bool MitMassLaenge,
                                      bool MitMassBreite,
                                      double SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken = GrosseZahlBereich)
        {
            if (FlaecheIstRechtwinklig(pKantenBerechnung))
            {
                // Rectangular mode always receives GrosseZahlBereich here; the
                // SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken passed by the caller does
                // not reach it.
                ModusRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Laenge, Breite, Name, pKantenBerechnung, MitMassLaenge, MitMassBreite, SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken: GrosseZahlBereich);
            }
            else
            {
                ModusNichtRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Laenge, Breite, Name, pKantenBerechnung, MitMassLaenge, MitMassBreite);
            }
        }

        /// <summary>
        /// Non-rectangular corner region. The quad starts at the point Laenge along the edge, is
        /// Breite deep and reaches 10000 back past pVertex1; SetNEck receives it together with the
        /// outline clipped to this edge. Example: edge 12 long, Laenge 3, Breite 1.2 puts
        /// PunktAufTraufe at fraction 0.25, 3 from pVertex1, with the region 1.2 deep.
        /// </summary>
        protected void ModusNichtRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                             CVertex pVertex2,
                                                             double Laenge,
                                                             double Breite,
                                                             string Name,
                                                             CKantenBerechnung pKantenBerechnung,
                                                             bool MitMassLaenge,
                                                             bool MitMassBreite)
        {
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;

            // The region is registered before any geometry, so it exists even when
            // BenoetigeGPCPolygon is false.
            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            pBerechnungsObject.BereichArray.Add(pBereich);

            if (BenoetigeGPCPolygon)
            {
                CEdge pEdgeTraufeOderFirts = new CEdge(pVertex1, pVertex2);
                // Laenge is turned into a fraction of the edge length. Negative fractions are used
                // elsewhere to reach behind the start vertex.
                CVertex PunktAufTraufe = pEdgeTraufeOderFirts.GetPointOnEdge(Laenge / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_Fusspunkt = new CVertex();

                CVertex W1 = new CVertex();
                CVertex W2 = new CVertex();
                // Edge2 holds W1 and W2 before GetParalleleLinie sets their coordinates; the
                // foot-point calls below see the filled values.
                CEdge Edge2 = new CEdge(W1, W2);
                CVertex Richtung = pEdgeTraufeOderFirts.GetRichtung(true);

                GetParalleleLinie(Breite, W1, W2, pEdgeTraufeOderFirts, pBerechnungsObject);

                // The foot of the perpendicular from PunktAufTraufe onto the parallel is the
                // region's inner corner at depth Breite.
                PunktAufTraufe_Fusspunkt = Edge2.GetFusspunkt(PunktAufTraufe);

                if (MitMassLaenge)
                {
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(pVertex1, PunktAufTraufe, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                if (MitMassBreite)
                {
                    // The width dimension runs from pVertex1 perpendicular to the parallel line.
                    CVertex PunktAussenecke = Edge2.GetFusspunkt(pVertex1);

                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(pVertex1, PunktAussenecke, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                CVertex V1_2 = new CVertex();
                V1_2.CopyKoordinaten(PunktAufTraufe_Fusspunkt);
                // The two remaining corners move 10000 against the edge direction, back past
                // pVertex1, so the quad covers the corner area however the outline runs there.
                V1_2.AddRichtungsVektor(-GrosseZahlBereich, Richtung);
                CVertex V2_1 = new CVertex();
                V2_1.CopyKoordinaten(PunktAufTraufe);
                V2_1.AddRichtungsVektor(-GrosseZahlBereich, Richtung);

                CClipperPolygon UmrissPolygon = ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pVertex1, pVertex2);

                // The corners go in ring order: PunktAufTraufe, its foot, then the two far-back
                // corners.
                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[]
                {
                    PunktAufTraufe,
                    PunktAufTraufe_Fusspunkt,
                    V1_2,
                    V2_1
                }
                );
            }
        }

        /// <summary>
        /// Rectangular counterpart with the same corners and dimensions. Here the back corners go
        /// Laenge + SicherheitsVerlaengerung back from PunktAufTraufe, ending that far past
        /// pVertex1, and the outline is cut only at an Aussenecke at pVertex1.
        /// </summary>
        private void ModusRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                      CVertex pVertex2,
                                                      double Laenge,
                                                      double Breite,
                                                      string Name,
                                                      CKantenBerechnung pKantenBerechnung,
                                                      bool MitMassLaenge,
                                                      bool MitMassBreite,
                                                      double SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken = GrosseZahlBereich)
        {
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;

            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            pBerechnungsObject.BereichArray.Add(pBereich);

            if (BenoetigeGPCPolygon)
            {
                CEdge pEdgeTraufeOderFirts = new CEdge(pVertex1, pVertex2);
                CVertex PunktAufTraufe = pEdgeTraufeOderFirts.GetPointOnEdge(Laenge / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_Fusspunkt = new CVertex();

                CVertex W1 = new CVertex();
                CVertex W2 = new CVertex();
                CEdge Edge2 = new CEdge(W1, W2);
                CVertex Richtung = pEdgeTraufeOderFirts.GetRichtung(true);

                GetParalleleLinie(Breite, W1, W2, pEdgeTraufeOderFirts, pBerechnungsObject);

                PunktAufTraufe_Fusspunkt = Edge2.GetFusspunkt(PunktAufTraufe);

                if (MitMassLaenge)
                {
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(pVertex1, PunktAufTraufe, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                if (MitMassBreite)
                {
                    CVertex PunktAussenecke = Edge2.GetFusspunkt(pVertex1);

                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(pVertex1, PunktAussenecke, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                CVertex V1_2 = new CVertex();
                V1_2.CopyKoordinaten(PunktAufTraufe_Fusspunkt);
                // Example: Laenge 3 with the extension 10000 moves the corner 10003 back from
                // PunktAufTraufe, which is 10000 behind pVertex1.
                V1_2.AddRichtungsVektor(-Laenge - SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken, Richtung);

                CVertex V2_1 = new CVertex();
                V2_1.CopyKoordinaten(PunktAufTraufe);
                V2_1.AddRichtungsVektor(-Laenge - SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken, Richtung);

                CClipperPolygon UmrissPolygon = ModusRechtwinklig_CreateUmrissPolygon_AnhandAussenecke(pBerechnungsObject, pVertex1, pVertex2);

                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[]
                {
                    PunktAufTraufe,
                    PunktAufTraufe_Fusspunkt,
                    V1_2,
                    V2_1
                }
               );
            }
        }

        /// <summary>
        /// Strip along the base edge pKantenBerechnung.pEdgeBerechnungsObject, between the
        /// distances WStreifen and HStreifen from it. Filterbar is passed on as
        /// BemasseAuchAnTraufe.
        /// </summary>
        protected void AnlegenBereichStreifen(double WStreifen, double HStreifen, string Name, CKantenBerechnung pKantenBerechnung, bool Filterbar = false)
        {
            if (FlaecheIstRechtwinklig(pKantenBerechnung))
            {
                ModusRechtwinklig_AnlegenBereichStreifen(WStreifen, HStreifen, Name, pKantenBerechnung, Filterbar);
            }
            else
            {
                ModusNichtRechtwinklig_AnlegenBereichStreifen(WStreifen, HStreifen, Name, pKantenBerechnung, Filterbar);
            }
        }

        /// <summary>
        /// Non-rectangular strip: a band 20000 long, centred on the edge midpoint, running from
        /// StartBreite to EndeBreite inside the surface and bounded by the outline clipped to the
        /// base edge.
        /// </summary>
        private void ModusNichtRechtwinklig_AnlegenBereichStreifen(double StartBreite, double EndeBreite, string Name, CKantenBerechnung pKantenBerechnung, bool BemasseAuchAnTraufe)
        {
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;


            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            // The strip distances are stored before the geometry check, so they are kept even
            // without a polygon.
            pBereich.SetStreifenInfo(StartBreite, EndeBreite);
            pBerechnungsObject.BereichArray.Add(pBereich);

            if (BenoetigeGPCPolygon)
            {

                CEdge pBasisEdge = pKantenBerechnung.pEdgeBerechnungsObject;

                CVertex PU1 = new CVertex();
                CVertex PU2 = new CVertex();
                CVertex PO1 = new CVertex();
                CVertex PO2 = new CVertex();
                CVertex Punkt1 = new CVertex();
                CVertex Punkt2 = new CVertex();
                CVertex VirtuellerP1 = new CVertex();
                CVertex VirtuellerP2 = new CVertex();

                CVertex Richtung = pBasisEdge.GetRichtung(true);
                CVertex MittelPunktEdge = pBasisEdge.GetPointOnEdge(0.5);

                // The inward direction is read from a parallel at a non-zero distance. With
                // StartBreite 0 a parallel at that distance would lie on the edge and give no
                // direction, so EndeBreite is used instead.
                if (StartBreite > 0) GetParalleleLinie(StartBreite, VirtuellerP1, VirtuellerP2, pBasisEdge, pKantenBerechnung.pBerechnungsObject);
                else GetParalleleLinie(EndeBreite, VirtuellerP1, VirtuellerP2, pBasisEdge, pKantenBerechnung.pBerechnungsObject);

                CVertex MittelPunktParallelLine = new CEdge(VirtuellerP1, VirtuellerP2).GetPointOnEdge(0.5);
                // Richtung2 runs from the edge midpoint to the parallel's midpoint, perpendicular
                // into the surface; all depth offsets below are applied along it.
                CVertex Richtung2 = new CEdge(MittelPunktEdge, MittelPunktParallelLine).GetRichtung(true);

                // Wichtige Werte !
                Punkt1.CopyKoordinaten(MittelPunktEdge);
                Punkt1.AddRichtungsVektor(StartBreite, Richtung2);
                Punkt2.CopyKoordinaten(MittelPunktEdge);
                Punkt2.AddRichtungsVektor(EndeBreite, Richtung2);

                // The MassRandbreite dimension spans StartBreite to EndeBreite and is measured at
                // the edge midpoint.
                pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(Punkt1, Punkt2, T_WindsogSteildachBemassung_Art.MassRandbreite, ""));

                // For each Traufe edge of the object polygon, lines through Punkt1 and Punkt2
                // parallel to the base edge are intersected with it. The strip width is also
                // dimensioned on that Traufe only when both intersections exist. PU1 to PO2 serve
                // here as scratch points and are overwritten afterwards.
                if (BemasseAuchAnTraufe)
                {
                    for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
                    {
                        CEdge pBasisEdgeTraufe = pBerechnungsObject.pPolygon.Edges[i];
                        if (CEigenschaftenNamen.IstTraufe(pBasisEdgeTraufe))
                        {
                            // These edges are built on PU1/PU2 and PO1/PO2 before those points get
                            // coordinates; the Schnittpunkt calls read the updated values.
                            CEdge pParallele1 = new CEdge(PU1, PU2);
                            CEdge pParallele2 = new CEdge(PO1, PO2);

                            PU1.CopyKoordinaten(Punkt1);
                            PU2.CopyKoordinaten(Punkt1);
                            PU2.AddRichtungsVektor(1, Richtung);

                            PO1.CopyKoordinaten(Punkt2);
                            PO2.CopyKoordinaten(Punkt2);
                            PO2.AddRichtungsVektor(1, Richtung);


                            CVertex Punkt1T = pBasisEdgeTraufe.Schnittpunkt(pParallele1, true);
                            CVertex Punkt2T = pBasisEdgeTraufe.Schnittpunkt(pParallele2, true);
                            if ((Punkt1T != null) && (Punkt2T != null))
                            {
                                pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(Punkt1T, Punkt2T, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                            }
                        }
                    }
                }

                // PU1 starts 10000 before the midpoint along the edge and StartBreite inside; PU2
                // lies 20000 further along; PO1 and PO2 add EndeBreite - StartBreite inward.
                // Example: StartBreite 0 and EndeBreite 1.5 give a band from the edge line to 1.5
                // inside, reaching 10000 on either side of the midpoint.
                PU1.CopyKoordinaten(MittelPunktEdge);
                PU1.AddRichtungsVektor(-GrosseZahlBereich, Richtung);

                PU1.AddRichtungsVektor(StartBreite, Richtung2);

                PU2.CopyKoordinaten(PU1);
                PU2.AddRichtungsVektor(GrosseZahlBereich * 2, Richtung);

                PO1.CopyKoordinaten(PU2);
                PO1.AddRichtungsVektor(EndeBreite - StartBreite, Richtung2);
                PO2.CopyKoordinaten(PO1);
                PO2.AddRichtungsVektor(-GrosseZahlBereich * 2, Richtung);

                CClipperPolygon UmrissPolygon = ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pBasisEdge);

                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[] { PU1, PU2, PO1, PO2 });
            }
        }

        /// <summary>
        /// Rectangular strip whose ends are lengthened by EndeBreite, the strip's outer distance,
        /// at each corner that needs it.
        /// </summary>
        public void ModusRechtwinklig_AnlegenBereichStreifen(double StartBreite, double EndeBreite, string Name, CKantenBerechnung pKantenBerechnung, bool BemasseAuchAnTraufe = false)
        {
            double SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken = EndeBreite;
            ModusRechtwinklig_AnlegenBereichStreifen(StartBreite, EndeBreite, Name, pKantenBerechnung, SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken, SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken, BemasseAuchAnTraufe);
        }


        /// <summary>
        /// Rectangular strip over exactly the base edge from p1 to p2. It is lengthened past p1 by
        /// P1_VerlaengerungFuerInneneck and past p2 by P2_VerlaengerungFuerInneneck where
        /// NeedVerlaengerungFuerInneneck holds, and is bounded by the full outline.
        /// </summary>
        public void ModusRechtwinklig_AnlegenBereichStreifen(double StartBreite, double EndeBreite,
                                                             string Name,
                                                             CKantenBerechnung pKantenBerechnung,
                                                             double P1_VerlaengerungFuerInneneck,
                                                             double P2_VerlaengerungFuerInneneck,
                                                             bool BemasseAuchAnTraufe = false)
        {
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;

            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            pBereich.SetStreifenInfo(StartBreite, EndeBreite);
            pBerechnungsObject.BereichArray.Add(pBereich);

            // Decides how the corner types at both ends are read for the extensions.
            bool bKanteGehoertZuAbzugsflaeche = pKantenBerechnung.pBerechnungsObject.Abzugsflaechen.Edges.IndexOf(pKantenBerechnung.pEdgeBerechnungsObject) >= 0;

            if (BenoetigeGPCPolygon)
            {

                CEdge pBasisEdge = pKantenBerechnung.pEdgeBerechnungsObject;

                CVertex PU1 = new CVertex();
                CVertex PU2 = new CVertex();
                CVertex PO1 = new CVertex();
                CVertex PO2 = new CVertex();
                CVertex Richtung = new CVertex();
                CVertex Richtung2 = new CVertex();
                CVertex Punkt1 = new CVertex();
                CVertex Punkt2 = new CVertex();
                CVertex VirtuellerP1 = new CVertex();
                CVertex VirtuellerP2 = new CVertex();

                // Richtung points along the base edge, so -Richtung at p1 and +Richtung at p2 both
                // lead outward past the edge ends.
                pBasisEdge.GetRichtungsVektor(Richtung, true);
                CVertex MittelPunktEdge = pBasisEdge.GetPointOnEdge(0.5);

                if (StartBreite > 0) GetParalleleLinie(StartBreite, VirtuellerP1, VirtuellerP2, pBasisEdge, pKantenBerechnung.pBerechnungsObject);
                else GetParalleleLinie(EndeBreite, VirtuellerP1, VirtuellerP2, pBasisEdge, pKantenBerechnung.pBerechnungsObject);

                CVertex MittelPunktParallelLine = new CEdge(VirtuellerP1, VirtuellerP2).GetPointOnEdge(0.5);
                new CEdge(MittelPunktEdge, MittelPunktParallelLine).GetRichtungsVektor(Richtung2, true);

                // Wichtige Werte !
                Punkt1.CopyKoordinaten(MittelPunktEdge);
                Punkt1.AddRichtungsVektor(StartBreite, Richtung2);
                Punkt2.CopyKoordinaten(MittelPunktEdge);
                Punkt2.AddRichtungsVektor(EndeBreite, Richtung2);

                pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(Punkt1, Punkt2, T_WindsogSteildachBemassung_Art.MassRandbreite, ""));

                if (BemasseAuchAnTraufe)
                {
                    for (int i = 0; i < pBerechnungsObject.pPolygon.Edges.Count; i++)
                    {
                        CEdge pBasisEdgeTraufe = pBerechnungsObject.pPolygon.Edges[i];
                        if (CEigenschaftenNamen.IstTraufe(pBasisEdgeTraufe))
                        {
                            CEdge pParallele1 = new CEdge(PU1, PU2);
                            CEdge pParallele2 = new CEdge(PO1, PO2);

                            PU1.CopyKoordinaten(Punkt1);
                            PU2.CopyKoordinaten(Punkt1);
                            PU2.AddRichtungsVektor(1, Richtung);

                            PO1.CopyKoordinaten(Punkt2);
                            PO2.CopyKoordinaten(Punkt2);
                            PO2.AddRichtungsVektor(1, Richtung);


                            CVertex Punkt1T = pBasisEdgeTraufe.Schnittpunkt(pParallele1, true);
                            CVertex Punkt2T = pBasisEdgeTraufe.Schnittpunkt(pParallele2, true);


                            if ((Punkt1T != null) && (Punkt2T != null))
                            {
                                pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(Punkt1T, Punkt2T, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                            }
                        }
                    }
                }

                // Example: edge 8 long, p2 an Inneneck, extensions 1, StartBreite 0 and EndeBreite
                // 1 give a strip from p1 to 9 along the edge, 1 deep.
                PU1.CopyKoordinaten(pBasisEdge.p1);

                if (NeedVerlaengerungFuerInneneck(pBasisEdge.p1, bKanteGehoertZuAbzugsflaeche)) PU1.AddRichtungsVektor(-P1_VerlaengerungFuerInneneck, Richtung);

                PU1.AddRichtungsVektor(StartBreite, Richtung2);

                PU2.CopyKoordinaten(pBasisEdge.p2);
                if (NeedVerlaengerungFuerInneneck(pBasisEdge.p2, bKanteGehoertZuAbzugsflaeche)) PU2.AddRichtungsVektor(P2_VerlaengerungFuerInneneck, Richtung);
                PU2.AddRichtungsVektor(StartBreite, Richtung2);


                // PO1 lies above PU2 and PO2 above PU1, so PU1, PU2, PO1, PO2 go round the quad.
                PO1.CopyKoordinaten(PU2);
                PO1.AddRichtungsVektor(EndeBreite - StartBreite, Richtung2);


                PO2.CopyKoordinaten(PU1);
                PO2.AddRichtungsVektor(EndeBreite - StartBreite, Richtung2);


                // The full outline is used; corner handling comes only from the extensions above.
                CClipperPolygon UmrissPolygon = ModusRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pBasisEdge);

                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[] { PU1, PU2, PO1, PO2 });

            }
        }


        /// <summary>
        /// Region between the distances Start and Ende from pVertex1 along the edge, Breite deep.
        /// Start may be negative and Ende may exceed the edge length, to reach past the corners.
        /// </summary>
        protected void AnlegenBereich(CVertex pVertex1,
                                      CVertex pVertex2,
                                      double Start,
                                      double Ende,
                                      double Breite,
                                      string Name,
                                      CKantenBerechnung pKantenBerechnung)
        {
            if (FlaecheIstRechtwinklig(pKantenBerechnung))
            {
                ModusRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Start, Ende, Breite, Name, pKantenBerechnung);
            }
            else
            {
                ModusNichtRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Start, Ende, Breite, Name, pKantenBerechnung);
            }
        }

        /// <summary>
        /// Default dimensions for this overload: width only.
        /// </summary>
        private void ModusNichtRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                           CVertex pVertex2,
                                                           double Start,
                                                           double Ende,
                                                           double Breite,
                                                           string Name,
                                                           CKantenBerechnung pKantenBerechnung)
        {
            ModusNichtRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Start, Ende, Breite, Name, pKantenBerechnung, MitMassLaenge: false, MitMassBreite: true);
        }

        private void ModusNichtRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                           CVertex pVertex2,
                                                           double Start,
                                                           double Ende,
                                                           double Breite,
                                                           string Name,
                                                           CKantenBerechnung pKantenBerechnung,
                                                           bool MitMassLaenge,
                                                           bool MitMassBreite)
        {
            // An empty or reversed span creates nothing, not even a region entry.
            if (Ende <= Start) return;
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;
            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            pBerechnungsObject.BereichArray.Add(pBereich);

            if (BenoetigeGPCPolygon)
            {
                CEdge pEdgeTraufeOderFirts = new CEdge(pVertex1, pVertex2);
                double MittelWert = (Start + Ende) / 2;
                // Example: edge 10, Start -1, Ende 11 give fractions -0.1 and 1.1, so O1 lies 1
                // before pVertex1 and O2 lies 1 past pVertex2.
                CVertex PunktAufTraufe_O1 = pEdgeTraufeOderFirts.GetPointOnEdge(Start / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_O2 = pEdgeTraufeOderFirts.GetPointOnEdge(Ende / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_Mitte = pEdgeTraufeOderFirts.GetPointOnEdge(MittelWert / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_U1 = new CVertex();
                CVertex PunktAufTraufe_U2 = new CVertex();

                CVertex W1 = new CVertex();
                CVertex W2 = new CVertex();
                CEdge Edge2 = new CEdge(W1, W2);

                GetParalleleLinie(Breite, W1, W2, pEdgeTraufeOderFirts, pBerechnungsObject);

                PunktAufTraufe_U1 = Edge2.GetFusspunkt(PunktAufTraufe_O1);
                PunktAufTraufe_U2 = Edge2.GetFusspunkt(PunktAufTraufe_O2);
                CVertex PunktAufTraufe_U3 = Edge2.GetFusspunkt(PunktAufTraufe_Mitte);

                if (MitMassBreite)
                {
                    // The width dimension is drawn at the middle of the span, from
                    // PunktAufTraufe_Mitte to its foot on the parallel.
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(PunktAufTraufe_Mitte, PunktAufTraufe_U3, T_WindsogSteildachBemassung_Art.MassRandbreite, ""));
                }

                if (MitMassLaenge)
                {
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(PunktAufTraufe_O1, PunktAufTraufe_O2, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                CClipperPolygon UmrissPolygon = ModusNichtRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pVertex1, pVertex2);

                // The order O1, O2 along the edge, then U2, U1 on the parallel, goes round the
                // rectangle.
                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[] { PunktAufTraufe_O1, PunktAufTraufe_O2, PunktAufTraufe_U2, PunktAufTraufe_U1 });
            }
        }

        private void ModusRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                      CVertex pVertex2,
                                                      double Start,
                                                      double Ende,
                                                      double Breite,
                                                      string Name,
                                                      CKantenBerechnung pKantenBerechnung)
        {
            // Same defaults as the non-rectangular overload: width dimension only.
            ModusRechtwinklig_AnlegenBereich(pVertex1, pVertex2, Start, Ende, Breite, Name, pKantenBerechnung, MitMassLaenge: false, MitMassBreite: true);
        }

        /// <summary>
        /// Rectangular counterpart; it differs only in using the full UmrissPolygon as outline.
        /// </summary>
        private void ModusRechtwinklig_AnlegenBereich(CVertex pVertex1,
                                                      CVertex pVertex2,
                                                      double Start,
                                                      double Ende,
                                                      double Breite,
                                                      string Name,
                                                      CKantenBerechnung pKantenBerechnung,
                                                      bool MitMassLaenge,
                                                      bool MitMassBreite)
        {
            if (Ende <= Start) return;
            CBerechnungsObject pBerechnungsObject = pKantenBerechnung.pBerechnungsObject;
            CBerechnungsObjectBereich pBereich = new CBerechnungsObjectBereich(Name, pKantenBerechnung);
            pBerechnungsObject.BereichArray.Add(pBereich);

            if (BenoetigeGPCPolygon)
            {
                CEdge pEdgeTraufeOderFirts = new CEdge(pVertex1, pVertex2);
                double MittelWert = (Start + Ende) / 2;
                CVertex PunktAufTraufe_O1 = pEdgeTraufeOderFirts.GetPointOnEdge(Start / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_O2 = pEdgeTraufeOderFirts.GetPointOnEdge(Ende / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_Mitte = pEdgeTraufeOderFirts.GetPointOnEdge(MittelWert / pEdgeTraufeOderFirts.GetLaenge());
                CVertex PunktAufTraufe_U1 = new CVertex();
                CVertex PunktAufTraufe_U2 = new CVertex();

                CVertex W1 = new CVertex();
                CVertex W2 = new CVertex();
                CEdge Edge2 = new CEdge(W1, W2);

                GetParalleleLinie(Breite, W1, W2, pEdgeTraufeOderFirts, pBerechnungsObject);

                PunktAufTraufe_U1 = Edge2.GetFusspunkt(PunktAufTraufe_O1);
                PunktAufTraufe_U2 = Edge2.GetFusspunkt(PunktAufTraufe_O2);
                CVertex PunktAufTraufe_U3 = Edge2.GetFusspunkt(PunktAufTraufe_Mitte);

                if (MitMassBreite)
                {
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(PunktAufTraufe_Mitte, PunktAufTraufe_U3, T_WindsogSteildachBemassung_Art.MassRandbreite, ""));
                }

                if (MitMassLaenge)
                {
                    pBereich.BemassungArray.Add(new CWindsogSteildachBemassung(PunktAufTraufe_O1, PunktAufTraufe_O2, T_WindsogSteildachBemassung_Art.MassAnGrunsdlinie, ""));
                }

                CClipperPolygon UmrissPolygon = ModusRechtwinklig_CreateUmrissPolygonBeachtungInnenecken(pBerechnungsObject, pVertex1, pVertex2);

                pBereich.SetNEck(UmrissPolygon, pBerechnungsObject.GPCAbzugsflaechen, new CVertex[] { PunktAufTraufe_O1, PunktAufTraufe_O2, PunktAufTraufe_U2, PunktAufTraufe_U1 });
            }
        }

        /// <summary>
        /// Shortcut that uses CModus_AnlegenBereicheFG.DefaultModus_AnlegenBereicheFG.
        /// </summary>
        public void AnlegenBereicheFG(
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b)
        {
            AnlegenBereicheFG(CModus_AnlegenBereicheFG.DefaultModus_AnlegenBereicheFG, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, e10HorizontalGemessen, e4HorizontalGemessen, b);
        }

        public void AnlegenBereicheFG(
            CModus_AnlegenBereicheFG Modus_AnlegenBereicheFG,
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b)
        {
            // No special corner values: the a10-based extensions apply.
            AnlegenBereicheFG(Modus_AnlegenBereicheFG, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, e10HorizontalGemessen, e4HorizontalGemessen, b, false, 0, 0);
        }

        public void AnlegenBereicheFG(
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b, bool bUseSpezialInnenEckVerlaengerungWerte, double InnenEckVerlaengerungEcke1, double InnenEckVerlaengerungEcke2)
        {
            // Default mode combined with caller-supplied corner extensions.
            AnlegenBereicheFG(CModus_AnlegenBereicheFG.DefaultModus_AnlegenBereicheFG, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, e10HorizontalGemessen, e4HorizontalGemessen, b, bUseSpezialInnenEckVerlaengerungWerte, InnenEckVerlaengerungEcke1, InnenEckVerlaengerungEcke2);
        }

        /// <summary>
        /// Dispatcher. The special corner values reach only the rectangular variant; the
        /// non-rectangular one always extends by a10.
        /// </summary>
        public void AnlegenBereicheFG(
            CModus_AnlegenBereicheFG Modus_AnlegenBereicheFG,
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b, bool bUseSpezialInnenEckVerlaengerungWerte, double InnenEckVerlaengerungEcke1, double InnenEckVerlaengerungEcke2)
        {
            if (FlaecheIstRechtwinklig(pKantenBerechnung))
            {
                ModusRechtwinklig_AnlegenBereicheFG(Modus_AnlegenBereicheFG, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, e10HorizontalGemessen, e4HorizontalGemessen, b, bUseSpezialInnenEckVerlaengerungWerte, InnenEckVerlaengerungEcke1, InnenEckVerlaengerungEcke2);
            }
            else
            {
                ModusNichtRechtwinklig_AnlegenBereicheFG(Modus_AnlegenBereicheFG, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, e10HorizontalGemessen, e4HorizontalGemessen, b);
            }
        }

        /// <summary>
        /// Extension at a vertex: ZusatzValue for an Inneneck, 0 for any other corner type. Unlike
        /// NeedVerlaengerungFuerInneneck, it does not consider cutout edges.
        /// </summary>
        private static double GetZusatzValueBeiInneneck(CVertex pVertex, double ZusatzValue)
        {
            return (pVertex.Inneneck == T_EckTyp.Inneneck) ? ZusatzValue : 0;
        }

        /// <summary>
        /// Builds up to three regions along the base edge, each a10 deep: F1 from p1, F2 from p2
        /// and G between them. The mode fills their lengths and names through InitLaengen, and F1
        /// and F2 come first because G's span is derived from them.
        /// </summary>
        private void ModusNichtRechtwinklig_AnlegenBereicheFG(
            CModus_AnlegenBereicheFG Modus_AnlegenBereicheFG,
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b)
        {
            CEdge pBasisEdge = pKantenBerechnung.pEdgeBerechnungsObject;
            CVertex p1 = pBasisEdge.p1;
            CVertex p2 = pBasisEdge.p2;

            // e comes from WindsogBerechnung.GetE; a4 goes to the lengths object and a10 is the
            // region depth.
            double e = WindsogBerechnung.GetE(b, pKantenBerechnung);
            double a4 = e / 4;
            double a10 = e / 10;

            double DachNeigung = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;


            // A value measured horizontally is turned into a length along the slope by dividing by
            // the cosine of the pitch, which is converted from degrees above. Example: e 20 at 30°
            // gives a10 = 2 / 0.866 ≈ 2.309 before rounding.
            if (e10HorizontalGemessen)
            {
                a10 /= Math.Cos(DachNeigung);
            }

            // Converting before rounding makes the rounded value the slope length.
            CRunden.SicherAufrunden(ref a10, 2);


            if (e4HorizontalGemessen)
            {
                a4 /= Math.Cos(DachNeigung);
            }
            CRunden.SicherAufrunden(ref a4, 2);


            double F1_ausgelesene_Laenge;
            double F2_ausgelesene_Laenge;

            CModus_AnlegenBereiche_FGF_Laengen Laengen = new CModus_AnlegenBereiche_FGF_Laengen(pKantenBerechnung.pEdgeBerechnungsObject, pKantenBerechnung.pNormDachtypEdge, a4, NameF1, NameG, NameF2);
            // The mode decides which of F1, G and F2 exist, with their lengths, names and
            // dimension flags; a4 is one of its inputs.
            Modus_AnlegenBereicheFG.InitLaengen(Laengen);

            if (Laengen.F1.HabeBereichUndLaenge())
            {
                ModusNichtRechtwinklig_AnlegenBereich(p1, p2, Laengen.F1.Laenge, a10, Laengen.F1.Name, pKantenBerechnung, Laengen.F1.bMitMass_Laenge, Laengen.F1.bMitMass_Breite);
                F1_ausgelesene_Laenge = Laengen.F1.Laenge;
            }
            else
            {
                // Without F1, G starts at p1, or a10 before it when p1 is an Inneneck.
                F1_ausgelesene_Laenge = 0 - GetZusatzValueBeiInneneck(p1, a10);
            }

            if (Laengen.F2.HabeBereichUndLaenge())
            {
                // F2 is laid with the vertices swapped, so its length counts from p2.
                ModusNichtRechtwinklig_AnlegenBereich(p2, p1, Laengen.F2.Laenge, a10, Laengen.F2.Name, pKantenBerechnung, Laengen.F2.bMitMass_Laenge, Laengen.F2.bMitMass_Breite);
                // G ends where F2 begins, measured from p1. Example: edge 10 with F1 and F2 each
                // 2.5 long gives G from 2.5 to 7.5.
                F2_ausgelesene_Laenge = pBasisEdge.GetLaenge() - Laengen.F2.Laenge;
            }
            else
            {
                // Without F2, G ends at p2, or a10 past it when p2 is an Inneneck.
                F2_ausgelesene_Laenge = pBasisEdge.GetLaenge() + GetZusatzValueBeiInneneck(p2, a10);
            }

            if (Laengen.G.HabeBereichUndLaenge())
            {
                // G uses the Start/Ende overload, which creates nothing when F1 and F2 together
                // cover the edge.
                ModusNichtRechtwinklig_AnlegenBereich(p1, p2, F1_ausgelesene_Laenge, F2_ausgelesene_Laenge, a10, Laengen.G.Name, pKantenBerechnung, Laengen.G.bMitMass_Laenge, Laengen.G.bMitMass_Breite);
            }
        }


        /// <summary>
        /// Rectangular counterpart with the same lengths and order. When the special values are
        /// switched on, InnenEckVerlaengerungEcke1 and InnenEckVerlaengerungEcke2 replace a10 as
        /// G's extension past an Inneneck at p1 and p2.
        /// </summary>
        private void ModusRechtwinklig_AnlegenBereicheFG(
            CModus_AnlegenBereicheFG Modus_AnlegenBereicheFG,
            CWindsogBerechnung WindsogBerechnung,
            string NameF1,
            string NameG,
            string NameF2,
            CKantenBerechnung pKantenBerechnung,
            bool e10HorizontalGemessen, bool e4HorizontalGemessen, double b, bool bUseSpezialInnenEckVerlaengerungWerte, double InnenEckVerlaengerungEcke1, double InnenEckVerlaengerungEcke2)
        {
            CEdge pBasisEdge = pKantenBerechnung.pEdgeBerechnungsObject;
            double Laenge = pBasisEdge.GetLaenge();
            CVertex p1 = pBasisEdge.p1;
            CVertex p2 = pBasisEdge.p2;

            double e = WindsogBerechnung.GetE(b, pKantenBerechnung);
            double a4 = e / 4;
            double a10 = e / 10;

            double DachNeigung = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;
            if (e10HorizontalGemessen)
            {
                a10 /= Math.Cos(DachNeigung);
            }

            CRunden.SicherAufrunden(ref a10, 2);

            if (e4HorizontalGemessen)
            {
                a4 /= Math.Cos(DachNeigung);
            }
            CRunden.SicherAufrunden(ref a4, 2);

            double F1_ausgelesene_Laenge;
            double F2_ausgelesene_Laenge;

            CModus_AnlegenBereiche_FGF_Laengen Laengen = new CModus_AnlegenBereiche_FGF_Laengen(pKantenBerechnung.pEdgeBerechnungsObject, pKantenBerechnung.pNormDachtypEdge, a4, NameF1, NameG, NameF2);
            Modus_AnlegenBereicheFG.InitLaengen(Laengen);



            if (Laengen.F1.HabeBereichUndLaenge())
            {
                // GrosseZahlBereich is passed explicitly as the extension behind the corner.
                ModusRechtwinklig_AnlegenBereich(p1, p2, Laengen.F1.Laenge, a10, Laengen.F1.Name, pKantenBerechnung, Laengen.F1.bMitMass_Laenge, Laengen.F1.bMitMass_Breite, GrosseZahlBereich);
                F1_ausgelesene_Laenge = Laengen.F1.Laenge;
            }
            else
            {
                F1_ausgelesene_Laenge = 0 - GetZusatzValueBeiInneneck(p1, bUseSpezialInnenEckVerlaengerungWerte ? InnenEckVerlaengerungEcke1 : a10);
            }

            if (Laengen.F2.HabeBereichUndLaenge())
            {
                ModusRechtwinklig_AnlegenBereich(p2, p1, Laengen.F2.Laenge, a10, Laengen.F2.Name, pKantenBerechnung, Laengen.F2.bMitMass_Laenge, Laengen.F2.bMitMass_Breite, GrosseZahlBereich);
                F2_ausgelesene_Laenge = pBasisEdge.GetLaenge() - Laengen.F2.Laenge;
            }
            else
            {
                F2_ausgelesene_Laenge = pBasisEdge.GetLaenge() + GetZusatzValueBeiInneneck(p2, bUseSpezialInnenEckVerlaengerungWerte ? InnenEckVerlaengerungEcke2 : a10);
            }

            if (Laengen.G.HabeBereichUndLaenge())
            {
                ModusRechtwinklig_AnlegenBereich(p1, p2, F1_ausgelesene_Laenge, F2_ausgelesene_Laenge, a10, Laengen.G.Name, pKantenBerechnung, Laengen.G.bMitMass_Laenge, Laengen.G.bMitMass_Breite);
            }
        }

        /// <summary>
        /// Fixed-size variant: F1 and F2 are a8 long and a8 deep at either end, and G spans from a8
        /// to the edge length minus a8, also a8 deep. Each call goes through the dispatching
        /// AnlegenBereich.
        /// </summary>
        private void AnlegenBereicheFG_Fachregel1997(CWindsogBerechnung WindsogBerechnung,
                                                       string NameF1,
                                                       string NameG,
                                                       string NameF2,
                                                       CKantenBerechnung pKantenBerechnung,
                                                       double a8)
        {
            CEdge pBasisEdge = pKantenBerechnung.pEdgeBerechnungsObject;
            CVertex p1 = pBasisEdge.p1;
            CVertex p2 = pBasisEdge.p2;
            AnlegenBereich(p1, p2, a8, a8, NameF1, pKantenBerechnung, MitMassLaenge: true, MitMassBreite: true, SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken: a8);


            double FG1_Entfernung_Traufe_OberenRand_UnterenRand = a8;
            AnlegenBereich(p2, p1, a8, a8, NameF2, pKantenBerechnung, MitMassLaenge: true, MitMassBreite: true, SicherheitsVerlaengerungFuerNichtRechtwinkligeEcken: a8);
            // Example: edge 10 and a8 1.25 give G from 1.25 to 8.75.
            double FG2_Entfernung_Traufe_OberenRand_UnterenRand = pBasisEdge.GetLaenge() - a8;
            AnlegenBereich(p1, p2, FG1_Entfernung_Traufe_OberenRand_UnterenRand, FG2_Entfernung_Traufe_OberenRand_UnterenRand, a8, NameG, pKantenBerechnung);
        }

        /// <summary>
        /// Returns the first Traufe edge of the norm roof type polygon, or null when the edge
        /// calculation, its polygon or any Traufe is missing.
        /// </summary>
        protected static CEdge GetBasisTraufe(CKantenBerechnung pKantenBerechnung)
        {
            if (pKantenBerechnung == null) return null;
            if (pKantenBerechnung.pNormDachtypPolygon == null) return null;
            for (int i = 0; i < pKantenBerechnung.pNormDachtypPolygon.Edges.Count; i++)
            {
                CEdge pEdge = pKantenBerechnung.pNormDachtypPolygon.Edges[i];
                if (CEigenschaftenNamen.IstTraufe(pEdge)) return pEdge;
            }
            return null;
        }

        /// <summary>
        /// Returns the length of that Traufe; asserts and returns 0 when there is none.
        /// </summary>
        protected static double GetTraufLaengeB(CKantenBerechnung pKantenBerechnung)
        {
            CEdge pTraufe = GetBasisTraufe(pKantenBerechnung);
            if (pTraufe != null) return pTraufe.GetLaenge();
            CObject.ASSERT(false);
            return 0;
        }

        /// <summary>
        /// Asks the norm roof type for its other dimension, given the Traufe length. Asserts and
        /// returns 0 when the type or the Traufe is missing.
        /// </summary>
        protected static double GetOtherLaengeB(CKantenBerechnung pKantenBerechnung)
        {
            CEdge pTraufe = GetBasisTraufe(pKantenBerechnung);
            if ((pKantenBerechnung.pNormDachtyp == null) || (pTraufe == null))
            {
                CObject.ASSERT(false);
                return 0;
            }
            return pKantenBerechnung.pNormDachtyp.GetOtherLaenge(pTraufe.GetLaenge());
        }

        /// <summary>
        /// Worst case over pitches: the region's own cpe is compared with the value the same table
        /// function gives for each neighbouring surface's pitch, and the smallest is returned. With
        /// no neighbours, the region's own value comes back.
        /// </summary>
        protected static double BerechneCPE_SchlechtesterFallAnhandDachneigung(
            CWindsogBerechnung WindsogBerechnung,
            CBerechnungsObjectBereich pBereich,
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray Fct)
        {
            double Minimum = WindsogBerechnung.BerechneCPE(pBereich, Fct);

            CBerechnungsObjectArray pBO_Array = new CBerechnungsObjectArray();

            CNachbarFlaechen.GetNachbarFlaechen(WindsogBerechnung.pWindsogSteildachDoc, pBereich.pKantenBerechnung, pBO_Array);

            foreach (CBerechnungsObject pBO in pBO_Array)
            {
                double Value = WindsogBerechnung.BerechneCPE(pBO.DachNeigung, Fct);
                Minimum = Math.Min(Minimum, Value);
            }

            return Minimum;
        }

        /// <summary>
        /// Appends every Traufe edge of the entry's PolygonSet to Traufen, without clearing the
        /// list first. Asserts and adds nothing when the entry is not found.
        /// </summary>
        protected static void GetAlleTraufen(CBaseWindsogDocument pDoc, CKantenBerechnung pKantenBerechnung, List<CEdge> Traufen)
        {
            CNormDachtypItem pItem = pDoc._NormDachtypItemArray.GetItem(pKantenBerechnung.pNormDachtyp);
            if (pItem == null)
            {
                CObject.ASSERT(false);
                return;
            }

            foreach (CEdge pEdge in pItem.PolygonSet.Edges)
            {
                if (CEigenschaftenNamen.IstTraufe(pEdge)) Traufen.Add(pEdge);
            }

        }

        /// <summary>
        /// Same as GetAlleTraufen, but for First edges.
        /// </summary>
        protected static void GetAlleFirste(CBaseWindsogDocument pDoc, CKantenBerechnung pKantenBerechnung, List<CEdge> Firste)
        {
            CNormDachtypItem pItem = pDoc._NormDachtypItemArray.GetItem(pKantenBerechnung.pNormDachtyp);
            if (pItem == null)
            {
                CObject.ASSERT(false);
                return;
            }

            foreach (CEdge pEdge in pItem.PolygonSet.Edges)
            {
                if (CEigenschaftenNamen.IstFirst(pEdge)) Firste.Add(pEdge);
            }

        }

        /// <summary>
        /// Appends each edge of QuellArray that has the property Name, keeping their order.
        /// </summary>
        protected static void GetEdgeArray(string Name, List<CEdge> QuellArray, List<CEdge> ZielArray)
        {
            foreach (CEdge pEdge in QuellArray)
            {
                if (pEdge.IstEigenschaft(Name)) ZielArray.Add(pEdge);
            }
        }

        /// <summary>
        /// True if any endpoint of one edge is == to an endpoint of the other.
        /// </summary>
        protected static bool HabenGemeinsamenPunkt(CEdge pEdge1, CEdge pEdge2)
        {
            foreach (CVertex pV1 in pEdge1.Vertices)
                foreach (CVertex pV2 in pEdge2.Vertices)
                {
                    if (pV1 == pV2) return true;
                }
            return false;
        }

        /// <summary>
        /// Returns the first edge in Array that touches pEdge. If pEdge itself is in Array it
        /// matches itself, so the callers here remove it from the list beforehand.
        /// </summary>
        protected static CEdge FindeOtherEdge(List<CEdge> Array, CEdge pEdge)
        {
            if (pEdge == null) return null;
            foreach (CEdge pEdge2 in Array)
            {
                if (HabenGemeinsamenPunkt(pEdge, pEdge2)) return pEdge2;
            }
            return null;
        }

        /// <summary>
        /// Removes the first occurrence only; returns false if the edge is absent.
        /// </summary>
        protected static bool FindAndRemove(CEdge pEdge, List<CEdge> Array)
        {
            int Index = Array.IndexOf(pEdge);
            if (Index < 0) return false;
            Array.RemoveAt(Index);
            return true;
        }

        /// <summary>
        /// A surface with exactly three edges counts as a triangle; asserts and returns false when
        /// there is no polygon.
        /// </summary>
        protected static bool IstDreiecksFlaeche(CKantenBerechnung pKantenBerechnung)
        {
            if (pKantenBerechnung.pNormDachtypPolygon == null)
            {
                CObject.ASSERT(false);
                return false;
            }
            return pKantenBerechnung.pNormDachtypPolygon.Edges.Count == 3;
        }

        /// <summary>
        /// Compares GetHoehe of the entry's First and Traufe edges. Only a Traufe strictly lower
        /// than the First counts; equal heights give false.
        /// </summary>
        protected static bool IstSatteldach(CWindsogBerechnung WindsogBerechnung,
                                            CKantenBerechnung pKantenBerechnung)
        {
            List<CEdge> Traufen = new List<CEdge>();
            List<CEdge> Firste = new List<CEdge>();
            GetAlleTraufen(WindsogBerechnung.pWindsogSteildachDoc, pKantenBerechnung, Traufen);
            GetAlleFirste(WindsogBerechnung.pWindsogSteildachDoc, pKantenBerechnung, Firste);
            double FirstHoehe = CTrogdachHelper.GetHoehe(Firste);
            double TraufenHoehe = CTrogdachHelper.GetHoehe(Traufen);
            if (!(TraufenHoehe < FirstHoehe)) return false;
            return true;
        }

        /// <summary>
        /// Picks FctSatteldach when IstSatteldach holds, otherwise FctTrogdach.
        /// </summary>
        protected static CTabellenCPEWertArray.T_InitTabellenCPEWertArray GetCPEFctSattelOderTrogdach(CWindsogBerechnung WindsogBerechnung,
                                                                                                       CKantenBerechnung pKantenBerechnung,
                                                                                                       CTabellenCPEWertArray.T_InitTabellenCPEWertArray FctSatteldach,
                                                                                                       CTabellenCPEWertArray.T_InitTabellenCPEWertArray FctTrogdach)
        {
            if (!IstSatteldach(WindsogBerechnung, pKantenBerechnung)) return FctTrogdach;
            else return FctSatteldach;
        }

        /// <summary>
        /// Orders the endpoints of pEdge so that v1 is pVertex and v2 the other end. Returns false
        /// with both null when pVertex is not an endpoint.
        /// </summary>
        protected static bool GetBasisVertices(CEdge pEdge, CVertex pVertex, out CVertex v1, out CVertex v2)
        {
            CVertex VL = pEdge.Vertices[0];
            CVertex VN = pEdge.Vertices[1];
            if (pVertex == VL)
            {
                v1 = VL;
                v2 = VN;
                return true;
            }
            if (pVertex == VN)
            {
                v1 = VN;
                v2 = VL;
                return true;
            }
            v1 = v2 = null;
            return false;
        }

        /// <summary>
        /// Finds the endpoint the two edges share and returns pTraufe's endpoints starting there.
        /// With the arguments swapped, it yields the other edge's endpoints from the same corner.
        /// </summary>
        protected static bool GetBasisVertices(CEdge pTraufe, CEdge pGrat, out CVertex v1, out CVertex v2)
        {
            foreach (CVertex pVTraufe in pTraufe.Vertices)
                foreach (CVertex pVGrat in pGrat.Vertices)
                {
                    if (pVTraufe == pVGrat) return GetBasisVertices(pTraufe, pVTraufe, out v1, out v2);
                }
            v1 = v2 = null; return false;
        }

        /// <summary>
        /// Takes the point e10 along pTraufe from the corner it shares with pGrat, draws a line
        /// from there parallel to pGrat, and returns where that line meets pPlane. Returns false if
        /// either edge is null, the edges share no corner, or the plane gives no point.
        /// </summary>
        protected static bool GetDurchstosspunktFuerL(CEdge pGrat, CEdge pTraufe, out CVertex Durchstosspunkt, double e10, CPlane pPlane)
        {
            CVertex vTv1 = new CVertex();
            CVertex vTv2 = new CVertex();
            CVertex vGv1 = new CVertex();
            CVertex vGv2 = new CVertex();
            Durchstosspunkt = null;
            if (pGrat == null) return false;
            if (pTraufe == null) return false;
            if (!GetBasisVertices(pTraufe, pGrat, out vTv1, out vTv2)) return false;
            if (!GetBasisVertices(pGrat, pTraufe, out vGv1, out vGv2)) return false;
            CEdge LocalTraufeEdge = new CEdge(vTv1, vTv2);
            CEdge LocalGratEdge = new CEdge(vGv1, vGv2);
            // Both local edges start at the shared corner; the assert checks this to within
            // 0.0001.
            CObject.ASSERT(vTv1.GetLaenge(vGv1) < 0.0001);
            // Example: a Traufe 8 long with e10 1.2 puts p1 at fraction 0.15, 1.2 from the corner.
            CVertex p1 = LocalTraufeEdge.GetPointOnEdge(e10 / LocalTraufeEdge.GetLaenge());
            CVertex p2 = new CVertex();
            CVertex vDir = new CVertex();
            CEdge pEdge = new CEdge(p1, p2);
            LocalGratEdge.GetRichtungsVektor(vDir, true);
            p2.CopyKoordinaten(p1);
            p2.AddRichtungsVektor(1, vDir);
            return pPlane.GetDurchstosspunkt(pEdge, out Durchstosspunkt);
        }

        /// <summary>
        /// For each Grat of this surface, takes the neighbouring surface's Traufe at that Grat and
        /// the other Grat next to it. A point e10 along that Traufe is carried parallel to the
        /// other Grat onto this surface's plane, and its 3D distance from pNormDachtypEdge is
        /// measured. BreiteK is the larger of the two distances after CRunden.SicherAufrunden with
        /// 2. Returns false only when the norm roof type entry is missing.
        /// </summary>
        protected static bool GetBreiteK(CWindsogBerechnung WindsogBerechnung,
                                         CKantenBerechnung pKantenBerechnung,
                                         out double BreiteK)
        {
            CNormDachtypItem pItem = WindsogBerechnung.pWindsogSteildachDoc._NormDachtypItemArray.GetItem(pKantenBerechnung.pNormDachtyp);
            CEdge pGrat1 = null; CEdge pGrat2 = null;
            CEdge pTraufe1 = null;
            CEdge pTraufe2 = null;

            CEdge pGrat1_Other = null;
            CEdge pGrat2_Other = null;

            List<CEdge> GratArrayFilterd = new List<CEdge>();

            BreiteK = 0;
            if (pItem == null) return false;
            // Collects all Grat edges of the whole entry.
            GetEdgeArray("Grat", pItem.PolygonSet.Edges, GratArrayFilterd);


            FindeGrate(pKantenBerechnung, out pGrat1, out pGrat2);
            // This surface's own Grat edges are removed, so FindeOtherEdge below finds the
            // neighbouring Grat rather than the edge itself.
            if (pGrat1 != null) FindAndRemove(pGrat1, GratArrayFilterd);
            if (pGrat2 != null) FindAndRemove(pGrat2, GratArrayFilterd);

            // Finds the Traufe touching each Grat; this surface's own Traufe is excluded inside
            // FindeAndereTraufeZuGrat.
            FindeAndereTraufeZuGrat(pItem, pKantenBerechnung, pGrat1, out pTraufe1);
            FindeAndereTraufeZuGrat(pItem, pKantenBerechnung, pGrat2, out pTraufe2);

            pGrat1_Other = FindeOtherEdge(GratArrayFilterd, pGrat1);
            pGrat2_Other = FindeOtherEdge(GratArrayFilterd, pGrat2);

            CPlane Plane = new CPlane(pKantenBerechnung.pNormDachtypPolygon);

            double TraufenBreite = GetTraufLaengeB(pKantenBerechnung);
            // e10 is derived from the Traufe length through GetE10.
            double e10 = WindsogBerechnung.GetE10(TraufenBreite, pKantenBerechnung);
            double BreiteK1 = 0;
            double BreiteK2 = 0;
            double A1;

            CVertex Durchstoss1;
            CVertex Durchstoss2;

            bool d1 = GetDurchstosspunktFuerL(pGrat1_Other, pTraufe1, out Durchstoss1, e10, Plane);
            bool d2 = GetDurchstosspunktFuerL(pGrat2_Other, pTraufe2, out Durchstoss2, e10, Plane);
        
            // Only a side with a piercing point measures a distance; a side without one keeps 0.
            // Example: distances 1.4 and none give BreiteK 1.4 before rounding.
            if (d1) pKantenBerechnung.pNormDachtypEdge.GetAbstand3D(Durchstoss1.x, Durchstoss1.y, Durchstoss1.z, out BreiteK1, out A1);
            if (d2) pKantenBerechnung.pNormDachtypEdge.GetAbstand3D(Durchstoss2.x, Durchstoss2.y, Durchstoss2.z, out BreiteK2, out A1);
            BreiteK = Math.Max(BreiteK1, BreiteK2);
            CRunden.SicherAufrunden(ref BreiteK, 2);
            return true;
        }

        /// <summary>
        /// Returns the Traufe of the entry that shares a corner with pTraufe, other than pTraufe
        /// itself. Returns null when pTraufe is null or is not among the entry's Traufe edges.
        /// </summary>
        protected static CEdge GetOtherTraufe(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung, CEdge pTraufe)
        {
            List<CEdge> TraufenArrayFilterd = new List<CEdge>();
            CNormDachtypItem pItem = WindsogBerechnung.pWindsogSteildachDoc._NormDachtypItemArray.GetItem(pKantenBerechnung.pNormDachtyp);
            if (pTraufe == null) return null;
            GetEdgeArray("Traufe", pItem.PolygonSet.Edges, TraufenArrayFilterd);
            if (!FindAndRemove(pTraufe, TraufenArrayFilterd)) return null;
            return FindeOtherEdge(TraufenArrayFilterd, pTraufe);
        }

        /// <summary>
        /// Returns the first two Grat edges of this surface's polygon, in edge order; any that are
        /// missing stay null.
        /// </summary>
        protected static void FindeGrate(CKantenBerechnung pKantenBerechnung, out CEdge pGrat1, out CEdge pGrat2)
        {
            List<CEdge> Grate = new List<CEdge>();
            GetEdgeArray("Grat", pKantenBerechnung.pNormDachtypPolygon.Edges, Grate);
            pGrat1 = pGrat2 = null;
            if (Grate.Count > 0) pGrat1 = Grate[0];
            if (Grate.Count > 1) pGrat2 = Grate[1];
        }

        /// <summary>
        /// Returns the first edge of this surface's polygon that has the property Name, or null.
        /// </summary>
        protected static CEdge GetSpecialEdge(CKantenBerechnung pKantenBerechnung, string Name)
        {
            foreach (CEdge pEdge in pKantenBerechnung.pNormDachtypPolygon.Edges)
                if (pEdge.IstEigenschaft(Name)) return pEdge;
            return null;
        }

        protected static CEdge GetTraufe(CKantenBerechnung pKantenBerechnung)
        {
            return GetSpecialEdge(pKantenBerechnung, "Traufe");
        }

        protected static CEdge GetFirst(CKantenBerechnung pKantenBerechnung)
        {
            return GetSpecialEdge(pKantenBerechnung, "First");
        }

        /// <summary>
        /// Searches the Traufe edges of the whole entry, except this surface's own Traufe, for the
        /// first one that touches pGrat. pTraufe is null if pGrat is null or no Traufe touches it.
        /// </summary>
        protected static void FindeAndereTraufeZuGrat(CNormDachtypItem pItem, CKantenBerechnung pKantenBerechnung, CEdge pGrat, out CEdge pTraufe)
        {
            List<CEdge> TraufenArrayFilterd = new List<CEdge>();
            GetEdgeArray("Traufe", pItem.PolygonSet.Edges, TraufenArrayFilterd);

            FindAndRemove(GetTraufe(pKantenBerechnung), TraufenArrayFilterd);
            pTraufe = FindeOtherEdge(TraufenArrayFilterd, pGrat);
        }
    }


}
