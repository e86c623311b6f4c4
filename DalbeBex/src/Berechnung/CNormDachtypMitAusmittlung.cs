/*
 * Builds a 3D preview of a roof from a footprint and four slope values. InitAusmittlung turns the
 * footprint and slopes into a CAusmittlungDoc and keeps it in the AusmittlungDoc field.
 * InitPolygonSet later copies that document's polygons into a caller's set and adds a small
 * coloured triangle on each Traufe edge of every roof face. The field is the state shared by the
 * two calls, so InitAusmittlung must run first; the subclasses call both in their preview method.
 * Each triangle is found by dropping vertical lines onto the plane of its face.
 */
using System;
using System.Linq;
using ObbeNex;
using FenbeVan.BasePolygon;
using FenbeVan.Ausmittlung;
using DalbeBex.Types;
using DalbeBex.Berechnung.Eurocode2005;
using DalbeBex.Berechnung.Fachregel2009;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung
    {
    // fuer Pultdach, Satteldach, Trogdach, Walmdach
    public abstract class CNormDachtypMitAusmittlung : CBaseNormDachtyp
        {
        /// <summary>
        /// Null until InitAusmittlung runs, and replaced on each call; InitPolygonSet does nothing
        /// while it or its polygon set is null.
        /// </summary>
        CAusmittlungDoc AusmittlungDoc;

        /// <summary>
        /// Builds a Laenge by Breite rectangle with one corner at the origin, corners taken as
        /// (0,0), (Laenge,0), (Laenge,Breite), (0,Breite), and passes the four slopes on unchanged
        /// in their given order.
        /// </summary>
        protected void InitAusmittlung(double Laenge, double Breite, double Neigung1, double Neigung2, double Neigung3, double Neigung4)
            {
            var p1 = new CVector2D(0, 0);
            var p2 = new CVector2D(Laenge, 0);
            var p3 = new CVector2D(Laenge, Breite);
            var p4 = new CVector2D(0, Breite);

            CPolygonSet PolygonSet = new CPolygonSet();
            CPolygon pPolygonGrundriss = CMakePolygon.MakePolygon4(PolygonSet, p1, p2, p3, p4, false);
            // The footprint polygon is both kept in PolygonSet and handed separately to the
            // helper.
            PolygonSet.Polygone.Add(pPolygonGrundriss);

            InitAusmittlung(pPolygonGrundriss, PolygonSet, Neigung1, Neigung2, Neigung3, Neigung4);
            }

        protected void InitAusmittlung(CPolygon pPolygonGrundriss, CPolygonSet PolygonSet, double Neigung1, double Neigung2, double Neigung3, double Neigung4)
            {
            AusmittlungDoc = CAusmittlungHelper.CreateAusmittlung(pPolygonGrundriss, PolygonSet, Neigung1, Neigung2, Neigung3, Neigung4);
            }

        /// <summary>
        /// Returns the length of the shortest edge, or 0 for a polygon with no edges; e.g. edges
        /// 10, 6, 10, 6 give 6.
        /// </summary>
        static double GetLaengeKuerzesteKante(CPolygon pPolygon)
            {
            if (pPolygon.Edges.Count == 0)
                {
                return 0;
                }
            CEdge pEdge1 = pPolygon.Edges[0];
            double KuerzeKante = pEdge1.GetLaenge();
            for (int i = 0; i < pPolygon.Edges.Count; i++)
                {
                pEdge1 = pPolygon.Edges[i];
                KuerzeKante = Math.Min(KuerzeKante, pEdge1.GetLaenge());
                }
            return KuerzeKante;
            }

        static void MarkiereTraufe(CPolygonSet pPolygonSet, CPolygon pPolygon, CEdge pEdge)
            {
            // The marker size scales with the face: a face whose shortest edge is 6 gets Versatz
            // 0.6.
            double Versatz = GetLaengeKuerzesteKante(pPolygon) / 10;

            CVertex pVertex1 = pEdge.Vertices[0];
            CVertex pVertex2 = pEdge.Vertices[1];

            CPlane Plane = new CPlane(pPolygon);

            CVertex Mitte = pEdge.GetPointOnEdge(0.5);

            // Two points at distance Versatz beside the edge midpoint, turned +90 and -90 degrees
            // against the direction to the second vertex; each is then extended into a vertical
            // line (z + 1) so it can be intersected with the face plane.
            CVertex Vertex_Mitte_Normal90grad = CVertex.DrehePunkt2D(Mitte, pVertex2, Versatz, +Math.PI / 2);
            CVertex Vertex_Mitte_Normal_m_90grad = CVertex.DrehePunkt2D(Mitte, pVertex2, Versatz, -Math.PI / 2);
            CVertex EdgePoint1 = new CVertex();
            CVertex EdgePoint2 = new CVertex();
            EdgePoint1.CopyKoordinaten(Vertex_Mitte_Normal90grad);
            EdgePoint1.z += 1;
            EdgePoint2.CopyKoordinaten(Vertex_Mitte_Normal_m_90grad);
            EdgePoint2.z += 1;

            CEdge Edge1 = new CEdge(Vertex_Mitte_Normal90grad, EdgePoint1);
            CEdge Edge2 = new CEdge(Vertex_Mitte_Normal_m_90grad, EdgePoint2);

            CVertex pVertexZiel = new CVertex();
            CVertex pDurchstossPunkt1 = Plane.GetDurchstosspunkt(Edge1);
            CVertex pDurchstossPunkt2 = Plane.GetDurchstosspunkt(Edge2);
            // Keeps the side where the face plane lies higher than the edge's first vertex, the
            // side where the face rises away from the edge. If the plane is not hit or does not
            // rise on either side, no marker is drawn.
            if ((pDurchstossPunkt1 != null) && (pDurchstossPunkt1.z > pVertex1.z))
                {
                pVertexZiel.CopyKoordinaten(pDurchstossPunkt1);
                }
            else if ((pDurchstossPunkt2 != null) && (pDurchstossPunkt2.z > pVertex1.z))
                {
                pVertexZiel.CopyKoordinaten(pDurchstossPunkt2);
                }
            else
                {
                return;
                }

            // Around the chosen point, two more points at distance Versatz across the direction to
            // the midpoint form the wide end of the triangle, again projected vertically onto the
            // plane.
            CVertex Vertex_ZielPunkt_Normal90grad = CVertex.DrehePunkt2D(pVertexZiel, Mitte, Versatz, +Math.PI / 2);
            CVertex Vertex_ZielPunkt_Normal_m_90grad = CVertex.DrehePunkt2D(pVertexZiel, Mitte, Versatz, -Math.PI / 2);
            CVertex EdgePoint3 = new CVertex();
            CVertex EdgePoint4 = new CVertex();
            EdgePoint3.CopyKoordinaten(Vertex_ZielPunkt_Normal90grad);
            EdgePoint3.z += 1;
            EdgePoint4.CopyKoordinaten(Vertex_ZielPunkt_Normal_m_90grad);
            EdgePoint4.z += 1;

            CEdge Edge3 = new CEdge(Vertex_ZielPunkt_Normal90grad, EdgePoint3);
            CEdge Edge4 = new CEdge(Vertex_ZielPunkt_Normal_m_90grad, EdgePoint4);

            CVertex pDurchstossPunkt3 = Plane.GetDurchstosspunkt(Edge3);
            CVertex pDurchstossPunkt4 = Plane.GetDurchstosspunkt(Edge4);

            // Both wide-end corners must lie on the plane, or the triangle is skipped.
            if ((pDurchstossPunkt3 == null) || (pDurchstossPunkt4 == null))
                {
                return;
                }

            // The corners are lifted 0.1 in z so the marker sits just above the face instead of in
            // the same plane.
            double Sicherheitsabstand = 0.1;
            pVertexZiel.z += Sicherheitsabstand;
            Mitte.z += Sicherheitsabstand;
            pDurchstossPunkt3.z += Sicherheitsabstand;
            pDurchstossPunkt4.z += Sicherheitsabstand;
            // The triangle has its tip at the edge midpoint and its base one Versatz up the slope;
            // from here the local pPolygon names the marker, not the face.
            pPolygon = CMakePolygon.MakePolygon3(pPolygonSet, Mitte, pDurchstossPunkt3, pDurchstossPunkt4, true);

            pPolygon._ForegroundColor = Color.FromRgb(140, 190, 180);
            pPolygonSet.Polygone.Add(pPolygon);
            }

        static void MarkiereTraufe(CPolygonSet pPolygonSet, CPolygon pPolygon)
            {
            // Each edge that CEigenschaftenNamen.IstTraufe accepts gets its own marker.
            foreach (CEdge pEdge in pPolygon.Edges)
                {
                if (CEigenschaftenNamen.IstTraufe(pEdge))
                    {
                    MarkiereTraufe(pPolygonSet, pPolygon, pEdge);
                    }
                }

            return;
            }

        protected void InitPolygonSet(CPolygonSet pPolygonSet)
            {
            if (AusmittlungDoc == null)
                {
                return;
                }
            if (AusmittlungDoc.pAusmittlungPolygonSet == null)
                {
                return;
                }

            pPolygonSet.Add(AusmittlungDoc.pAusmittlungPolygonSet);

            // Iterates a snapshot because MarkiereTraufe adds markers to the same Polygone
            // collection during the loop, so the new markers are not examined. Polygons that were
            // already in pPolygonSet before the call are checked too.
            foreach (CPolygon Polygon in pPolygonSet.Polygone.ToList())
                {
                if (!CEigenschaftenNamen.IstDachflaeche(Polygon))
                    {
                    continue;
                    }
                MarkiereTraufe(pPolygonSet, Polygon);
                }

            return;
            }

        }
    }
