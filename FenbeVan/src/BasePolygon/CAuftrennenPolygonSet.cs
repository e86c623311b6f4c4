/*
 * Cuts the faces of a polygon set along two vertical lines that bound a strip in x, then greys out
 * what lies outside the strip. Auftrennen builds both lines from the set's vertex extent and calls
 * AuftrennenFlaechen_xAchse once per line before MarkierePolygoneAusserhalb; this order matters,
 * because the outside test weighs whole polygons against the strip. Each cut first splits the
 * crossing edges, inserting each new half into every face that uses the edge, and only then splits
 * faces whose outline holds exactly two vertices on the cut plane. All changes go straight into
 * the shared CPolygonSet: its lists grow, deduction lists (Abzugsflaechen) are rewired, and
 * outside objects are restyled.
 */
using ObbeNex.Base;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    //--------------------------------------------------------------------------------
    public class CAuftrennenPolygonSet
    {
        /// <summary>
        /// Length of the strip that IstPolygonAusserhalb extends sideways from a cut line; parts of
        /// a polygon farther than this from the line do not count towards its outside area.
        /// </summary>
        private static double UNENDLICH = 1000000;


        CPolygonSet m_PolygonSet;

        //--------------------------------------------------------------------------------
        public CAuftrennenPolygonSet(CPolygonSet _PolygonSet)
        {
            m_PolygonSet     = _PolygonSet;
        }


        //--------------------------------------------------------------------------------
        List<CPolygon> PolygonArray1 = new List<CPolygon>();
        //--------------------------------------------------------------------------------
        List<CPolygon> PolygonArray2 = new List<CPolygon>();
        //--------------------------------------------------------------------------------
        void AuftrennenInfo_Add(CPolygon pPolygon1, CPolygon pPolygon2)
        {
            // PolygonArray1 and PolygonArray2 are parallel: the same index holds an original face
            // and the half split off it, so the two lists are always appended together.
            PolygonArray1.Add(pPolygon1);
            PolygonArray2.Add(pPolygon2);
        }


        //--------------------------------------------------------------------------------
        CPolygon CopyPolygonToPolygonSet(CPolygon Polygon, CPolygonSet ZielPolygonSet)
        {
            return Polygon.CreateCopy(ZielPolygonSet);
        }


        //--------------------------------------------------------------------------------
        CEdge CopyEdgeToPolygonSet(CEdge Edge, CPolygonSet ZielPolygonSet)
        {
            return Edge.CreateCopy(ZielPolygonSet);
        }


        //--------------------------------------------------------------------------------
        bool IstPolygonAusserhalb(CPolygon pPolygon, CVertex v1, CVertex v2, int Richtung)
        {
            // Returns true when at least 80% of the polygon's area lies in the strip that reaches
            // from line v1–v2 in x direction Richtung (-1 left, +1 right). Example: area 10 with
            // 8.5 inside the strip gives 8.5 >= 8, so it is outside; 7.9 inside keeps it.
            CClipperPolygon cpPolygon = pPolygon.GetClipperPolygon();

            double flaeche1 = System.Math.Abs(cpPolygon.GetFlaeche());
            // Faces with almost no area count as outside at once, so the ratio below never
            // compares against a zero area.
            if (flaeche1 < 0.001)
                return true;


            CClipperPolygon cpQuader = new CClipperPolygon();
            // Corners run v1, v2, then the same two points shifted by Richtung*UNENDLICH in x,
            // giving a rectangle with the cut line as one side; its y range equals the line's,
            // which Auftrennen stretches past the set's extent.
            cpQuader.Make4Eck(v1.x, v1.y,  v2.x, v2.y,  v2.x+Richtung*UNENDLICH, v2.y,  v1.x+Richtung*UNENDLICH, v1.y);


            CClipperPolygon cpFace = CClipperPolygon.Clip_Int(cpPolygon, cpQuader);


            double flaeche2 = System.Math.Abs(cpFace.GetFlaeche());

            return flaeche2 >= 0.8 * flaeche1;
        }

        //--------------------------------------------------------------------------------
        static void MarkiereAusserhalb(CBaseGrafikObject pBaseGrafikObject)
        {
            // Outside objects lose their property list and their name, so later lookups of
            // properties or names find nothing on them.
            pBaseGrafikObject.ClearEigenschaften();
            pBaseGrafikObject.Name = "";
        }

        //--------------------------------------------------------------------------------
        static void MarkierePolygonAusserhalb(CPolygon pPolygon)
        {
            MarkiereAusserhalb(pPolygon);
            pPolygon._ForegroundColor = Xamarin.Forms.Color.Gray;
            pPolygon.Style = ObbeNex.Base.T_HatchStyle.Farbe;
        }


        //--------------------------------------------------------------------------------
        static void MarkiereEdgeAusserhalb(CEdge pEdge)
        {
            MarkiereAusserhalb(pEdge);
            pEdge._ForegroundColor = MFColors.m_GetGrayColor;
            pEdge.Liniendicke = 2;
            pEdge.m_LinienStyle = CDashLine.T_DashTyp.DL_DOT;
        }


        //--------------------------------------------------------------------------------
        static bool EdgeWirdBenutzt(CEdge pEdge, List<CPolygon> Array)
        {
            foreach(CPolygon Polygon in Array)
            {
                if (Polygon.Edges.IndexOf(pEdge) >= 0)
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------------------
        void MarkierePolygoneAusserhalb(CVertex v1, CVertex v2, CVertex v3, CVertex v4)
        {
            // The first pass sorts each face into outside (left of v1–v2 or right of v3–v4) or
            // remaining; the second restyles only those edges of outside faces that no remaining
            // face still uses, so a side shared with an inside face keeps its look.
            List<CPolygon> AussenArray = new List<CPolygon>();
            List<CPolygon> Restarry    = new List<CPolygon>();

            for (int i=0; i< m_PolygonSet.Polygone.Count; i++)
            {
                CPolygon pPolygon = m_PolygonSet.Polygone[i];

                if (IstPolygonAusserhalb(pPolygon, v1, v2, -1) || IstPolygonAusserhalb(pPolygon, v3, v4, 1))
                {
                    AussenArray.Add(pPolygon);
                    MarkierePolygonAusserhalb(pPolygon);
                }
                else
                    Restarry.Add(pPolygon);
            }


            for (int i=0; i< AussenArray.Count; i++)
            {
                CPolygon pPolygon = AussenArray[i];

                for (int j=0; j < pPolygon.Edges.Count; j++)
                {
                    CEdge pEdge = pPolygon.Edges[j];

                    if (!EdgeWirdBenutzt(pEdge, Restarry))
                        MarkiereEdgeAusserhalb(pEdge);
                }

            }
        }


        //--------------------------------------------------------------------------------
        static CVertex GetEndpunktBeiR(CEdge pEdge, double r, out bool PunktIstZwischenEndpunkten)
        {
            // Maps the parameter r of a crossing to an endpoint: r within 0.001 of 0 gives p1 and
            // within 0.001 of 1 gives p2, both with the flag true. Otherwise it returns null and
            // the flag says whether r lies strictly inside; e.g. r = 0.5 gives true, while r = 1.2
            // or -0.3 gives false.
            double EPSILON = 0.001;

            PunktIstZwischenEndpunkten = true;

            if (System.Math.Abs(r-0) <= EPSILON)
                return pEdge.p1;

            if (System.Math.Abs(r-1) <= EPSILON)
                return pEdge.p2;

            PunktIstZwischenEndpunkten = (r > EPSILON) && (r < 1-EPSILON);

            return null;
        }

        //--------------------------------------------------------------------------------
        void EinfuegenEdgeInPolygonNachTrennung(CEdge pEdge, CEdge pNewEdge)
        {
            foreach(CPolygon pPolygon in m_PolygonSet.Polygone)
            {
                int Index = pPolygon.Edges.IndexOf(pEdge);
                // Every face that uses the split edge gets the new half next to it, after it or
                // before it depending on the face's direction, so the edge order stays continuous.
                if (Index >= 0)
                {
                    // The modulo wraps to the first edge when the split edge is the last one in
                    // the list.
                    CEdge pNext = pPolygon.Edges[(Index+1) % pPolygon.Edges.Count];
                    pPolygon.Edges.Insert(pNext.GehoertZuEdge(pNewEdge.p2) ? Index+1 : Index, pNewEdge);
                }
            }
        }


        //--------------------------------------------------------------------------------
        void GetAuftrennpunkte(
            CPolygon          pPolygon,
            CPlane            Plane,
            List<CVertex>  Auftrennpunkte)
        {
        bool   PunktIstZwischenEndpunkten;

            // Runs after the edges were split, so every crossing now sits on a vertex; only
            // crossings at r≈0 or r≈1 are collected, and IndexOf keeps a vertex that is reached by
            // both of its adjacent edges from being added twice.
            for (int i=0; i< pPolygon.Edges.Count; i++)
            {
                CEdge pEdge = pPolygon.Edges[i];

                double r;
                CVertex p = Plane.GetDurchstosspunkt(pEdge, out r);
                if (p != null)
                {
                    CVertex pEndpunkt = GetEndpunktBeiR(pEdge, r, out PunktIstZwischenEndpunkten);

                    if (pEndpunkt != null)
                    {
                        if (PunktIstZwischenEndpunkten  &&  Auftrennpunkte.IndexOf(pEndpunkt) < 0)
                            Auftrennpunkte.Add(pEndpunkt);
                    }
                }

            }



            // Two points already joined by one of the face's own edges mean the face only touches
            // the plane along that side, for example a rectangle whose left side lies on the cut
            // line, so the list is cleared and nothing is split. With any other count the caller
            // skips the face.
            if (Auftrennpunkte.Count == 2)
            {
                CVertex pAuftrennpunkt1 = Auftrennpunkte[0];
                CVertex pAuftrennpunkt2 = Auftrennpunkte[1];

                for (int i=0; i < pPolygon.Edges.Count; i++)
                {
                    CEdge Edge = pPolygon.Edges[i];

                    if ((Edge.p1 == pAuftrennpunkt1) && (Edge.p2 == pAuftrennpunkt2))
                    {
                        Auftrennpunkte.Clear();
                        return;
                    }

                    if ((Edge.p1 == pAuftrennpunkt2) && (Edge.p2 == pAuftrennpunkt1))
                    {
                        Auftrennpunkte.Clear();
                        return;
                    }
                }

            }
        }

        //--------------------------------------------------------------------------------
        void AnpassenAbzugsflaechenNachAuftrennen(CPolygon pPolygon1, CPolygon pNewPolygon)
        {
            // Rewires faces that list pPolygon1 among their Abzugsflaechen after it was split: the
            // reference is removed, then each half is added back only if Clip_Int of that half
            // with the face leaves an area of at least 0.01. A face can end up with one, both or
            // neither half.
            List<CPolygon> PolygonArray = new List<CPolygon>();

            m_PolygonSet.GetAbzugsflaechen(pPolygon1, PolygonArray);


            // The caller runs this after CPolygonAufspalten.Aufspalten, so pPolygon1 already has
            // its reduced shape here and the two outlines are the two halves.
            CClipperPolygon cpPolygon1     = pPolygon1.GetClipperPolygon();
            CClipperPolygon cpPolygonNeu1  = pNewPolygon.GetClipperPolygon();

            foreach(CPolygon pPolygon2  in PolygonArray)
            {
            CClipperPolygon cpPolygon2    = pPolygon2.GetClipperPolygon();

                int index2 = pPolygon2.Abzugsflaechen.IndexOf(pPolygon1);
                if (index2 < 0)
                    continue;


                //alt entfernen
                pPolygon2.Abzugsflaechen.RemoveAt(index2);

                    CClipperPolygon cpClipp1  = CClipperPolygon.Clip_Int(cpPolygon1,     cpPolygon2);
                    CClipperPolygon cpClipp2  = CClipperPolygon.Clip_Int(cpPolygonNeu1,  cpPolygon2);


                    if (System.Math.Abs(cpClipp1.GetFlaeche()) >= 0.01)
                        pPolygon2.Abzugsflaechen.Add(pPolygon1);

                    if (System.Math.Abs(cpClipp2.GetFlaeche()) >= 0.01)
                        pPolygon2.Abzugsflaechen.Add(pNewPolygon);


            }
        }

        //--------------------------------------------------------------------------------
        void AuftrennenFlaechen_xAchse(CVertex v1, CVertex v2)
        {
            //dritter Vertex so, daß die Ebene senkrecht auf xy-Plane steht
            CVertex v3        = new CVertex(v2.x,  v2.y,  v2.z+100);
            CPlane  TrennPlane = new CPlane(v1, v2, v3);




            //-------- erstmal alle Edges  in 2 Teile zerschneiden, wenn sie zwischen den Endpunkten von linie v1,v2 sind
            for (int i=0; i< m_PolygonSet.Edges.Count; i++)
            {
                // Count is read on every pass, so halves appended below are visited too; their
                // crossing lies at r≈0 on the new vertex and the shortened original now ends at
                // r≈1, so neither is cut again.
                CEdge      pEdge  = m_PolygonSet.Edges[i];


                double r;

                CVertex p = TrennPlane.GetDurchstosspunkt(pEdge, out r);
                if (p != null)
                {
                    bool PunktIstZwischenEndpunkten;
                    CVertex pEndpunkt = GetEndpunktBeiR(pEdge, r, out PunktIstZwischenEndpunkten);


                    if (pEndpunkt == null)
                    {
                        if (PunktIstZwischenEndpunkten)
                        {
                            //zerlegen in zwei Teile

                            CVertex pka = pEdge.p1;
                            CVertex pkb = pEdge.p2;

                            // The crossing becomes a new vertex of the set; the original edge is
                            // shortened to end there, and Edge2 runs on to the old p2 with the
                            // same properties.
                            CVertex pkn = new CVertex(p);
                            m_PolygonSet.Vertices.Add(pkn);


                            pEdge.p1 = pka;
                            pEdge.p2 = pkn;
                            CEdge Edge2 = new CEdge(pkn, pkb);
                            m_PolygonSet.Edges.Add(Edge2);
                            Edge2.CopyEigenschaftenFrom(pEdge);

                            EinfuegenEdgeInPolygonNachTrennung(pEdge, Edge2);
                        }
                    }
                }
            }






            //-------- danach die Polygone aufspalten, wenn die Linie ein Sechi von eine Seite zur anderen geht
            for (int i=0; i< m_PolygonSet.Polygone.Count; i++)
            {
                CPolygon        pPolygon = m_PolygonSet.Polygone[i];


                List<CVertex> Auftrennpunkte = new List<CVertex>();
                GetAuftrennpunkte(pPolygon, TrennPlane, Auftrennpunkte);


                // Only faces crossed at exactly two vertices are split; the split-off half is
                // recorded, deductions are adjusted, and the half joins the polygon list.
                if (Auftrennpunkte.Count == 2)
                {
                    CPolygon Neu1 = CPolygonAufspalten.Aufspalten(m_PolygonSet, pPolygon, Auftrennpunkte[0], Auftrennpunkte[1]);
                    AuftrennenInfo_Add(pPolygon, Neu1);

                    AnpassenAbzugsflaechenNachAuftrennen(pPolygon, Neu1);

                    // Inserting right after the current face makes the loop check the new half
                    // next, not at the end of the list.
                    m_PolygonSet.Polygone.Insert(i+1, Neu1);
                }
            }

        }





        //--------------------------------------------------------------------------------
        public void Auftrennen(bool ShowTrennkanten,  bool HabeWerte, double m_Start,  double m_Breite)
        {
            double xmin, ymin, xmax, ymax;
            m_PolygonSet.GetVertexAusdehnung(out xmin, out ymin, out xmax, out ymax);

            // Both cut lines stand at x = xmin + m_Start and x = xmin + m_Start + m_Breite and
            // reach one twentieth of the y extent past each side. Example: xmin 2, ymin 0, ymax
            // 10, m_Start 1, m_Breite 3 give lines at x = 3 and x = 6 running from y = -0.5 to
            // 10.5.
            double EX = (ymax - ymin) / 20;

            CVertex v1 = new CVertex(xmin+m_Start,         ymin-EX,   0); 
            CVertex v2 = new CVertex(xmin+m_Start,         ymax+EX,   0);
            CVertex v3 = new CVertex(xmin+m_Start+m_Breite,ymin-EX,   0);
            CVertex v4 = new CVertex(xmin+m_Start+m_Breite,ymax+EX,   0);

            CEdge E1 = new CEdge(v1,v2);
            CEdge E2 = new CEdge(v3,v4);
            E1.Liniendicke = E2.Liniendicke = 3;
            E1.bIstHilfsLinie = E2.bIstHilfsLinie = true;

            if (ShowTrennkanten)
            {
                m_PolygonSet.Vertices.Add(v1);
                m_PolygonSet.Vertices.Add(v2);
                m_PolygonSet.Vertices.Add(v3);
                m_PolygonSet.Vertices.Add(v4);

                m_PolygonSet.Edges.Add(E1);
                m_PolygonSet.Edges.Add(E2);
            }

            // Without values nothing is cut and the lines get the warning colour; with values both
            // cuts run before the outside marking.
            if (HabeWerte)
            {
                E1._ForegroundColor = E2._ForegroundColor = MFColors.m_GetGreenColor;
                AuftrennenFlaechen_xAchse(v1, v2);
                AuftrennenFlaechen_xAchse(v3, v4);
                MarkierePolygoneAusserhalb(v1,v2,v3,v4);
            }
            else
                E1._ForegroundColor = E2._ForegroundColor = MFColors.m_Warnung;

        }

    }
}
