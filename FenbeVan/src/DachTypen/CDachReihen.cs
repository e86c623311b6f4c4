/*
 * Builds and groups the houses of a roof row. BuildDachReihen repeats a polygon set side by side
 * along the direction of its first edge. PrepareHaeuserInReihe picks a grouping from the number of
 * base polygons and whether the first is a trough face; one of three helpers then fills three
 * parallel results: named polygon copies made with TempPolygonSet, one face count per group and
 * one case code per group. When these agree, the copies replace the caller's polygon list.
 * BuildAbzugsflaechen adds strips left and right of the row-house section and sets every vertex
 * height from a plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObbeNex;
using FenbeVan.BasePolygon;
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    /// <summary>
    /// Hilfsklasse für Reihendachfälle.
    /// </summary>
    public class CDachReihen
    {
        /// <summary>
        /// Distinct case codes 0 to 5; the Prepare methods append one per group to
        /// RelIndexDachInReihe, in the same order as that group's polygon copy and face count.
        /// </summary>
        public const int RelIndexDachInReihe_CPE_mit_Bereich_J_mit_FG = 0;
        public const int RelIndexDachInReihe_CPE_mit_Bereich_J_ohne_FG = 1;
        public const int RelIndexDachInReihe_CPE_ohne_Bereich_J_ohne_FG = 2;
        public const int RelIndexDachInReihe_CPE_ohne_Bereich_J_mit_FG = 3;
        public const int RelIndexDachInReihe_0_8_CPE_ohne_Bereich_J_ohne_FG = 4;
        public const int RelIndexDachInReihe_0_6_CPE_ohne_Bereich_J_ohne_FG = 5;

        /// <summary>
        /// Appends AnzahlDaecherInReihe - 1 shifted copies of the set to itself. All copies are
        /// taken before the first is added, so each copies only the original houses and not earlier
        /// copies. Copy i moves by (i + 1) times the edge direction in x and y, z unchanged.
        /// Example: 3 roofs give two copies shifted by one and two steps; 0 or 1 roofs add nothing.
        /// </summary>
        public static void BuildDachReihen(CPolygonSet PolygonSet, int AnzahlDaecherInReihe)
        {
            CVertex Richtung = PolygonSet.Edges[0].GetRichtung(false);
            List<CPolygonSet> ReihenSets = new List<CPolygonSet>();
            for(int i=1;i<AnzahlDaecherInReihe;i++)
            {
                ReihenSets.Add(PolygonSet.CreateCopy());
            }

            for(int i=0;i<ReihenSets.Count;i++)
            {
                CPolygonSet pPolygonSet = ReihenSets[i];
                pPolygonSet.Offset((i + 1) * Richtung.x, (i + 1) * Richtung.y, 0);
                PolygonSet.Add(pPolygonSet);
            }
        }

        /// <summary>
        /// Sheddach: Wandlänge der Wände zwischen den aufeinanderfolgenden Häusern unabhängig von der Anzahl.
        /// Daher muss es für unterschiedliche Häuserreihen andere Sätze geben.
        /// </summary>
        public static void PrepareHaeuserInReihe_Sheddach(int AnzahlDaecherInReihe,CPolygon pBasePolygon, CPolygonSet TempPolygonSet, List<int> AnzahlDachflaechen, List<int> RelIndexDachInReihe)
        {
            // Counts the houses still to assign; for a one-house row it drops to -1, which the
            // later checks treat as nothing left.
            int IndexDachInReihe=AnzahlDaecherInReihe;

            AnzahlDachflaechen.Clear();
            RelIndexDachInReihe.Clear();

            CPolygon pPolygon = pBasePolygon.CreateCopy(TempPolygonSet);
            pPolygon.Name = string.Format("1 + {0}", AnzahlDaecherInReihe);
            // The first group takes two houses. Trace for 6 houses: "1 + 6" with 2, "2 + 5" with
            // 2, "3 bis 4" with the last 2; for 5 houses the third group holds one house and is
            // named "3".
            IndexDachInReihe -= 2;
            AnzahlDachflaechen.Add(2);
            RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_mit_FG);

            // A second group takes up to two more houses; with only one left it is named "2"
            // alone.
            if (IndexDachInReihe > 0)
            {
                pPolygon = pBasePolygon.CreateCopy(TempPolygonSet);
                int AnzahlDaecherBeiHaus = Math.Min(2, IndexDachInReihe);
                IndexDachInReihe -= AnzahlDaecherBeiHaus;
                if (AnzahlDaecherBeiHaus == 1)
                {
                    pPolygon.Name = "2";
                }
                else
                {
                    pPolygon.Name = string.Format("2 + {0}", (AnzahlDaecherInReihe - 1));
                }
                AnzahlDachflaechen.Add(AnzahlDaecherBeiHaus);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_ohne_FG);
            }

            // Whatever remains after the first four houses forms the middle group with its own
            // case code.
            if (IndexDachInReihe > 0)
            {
                pPolygon = pBasePolygon.CreateCopy(TempPolygonSet);
                AnzahlDachflaechen.Add(IndexDachInReihe);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_ohne_Bereich_J_ohne_FG);
                if (IndexDachInReihe == 1)
                    pPolygon.Name = "3";
                else
                    pPolygon.Name = string.Format("3 bis {0}", AnzahlDaecherInReihe - 2);
            }
        }
        /// <summary>
        /// Trough row: the names number the faces 1 to 2N. The two outer groups of 2 come from the
        /// first and second base polygon, the next up to two houses form one group, all remaining
        /// houses a last one. Trace for 5 houses: "1 + 10", "2 + 9", "3+4+7+8" with 4, "5-6" with
        /// 2; the counts sum to 10.
        /// </summary>
        private static void PrepareHaeuserInReihe_TrogReihe(int AnzahlDaecherInReihe,CPolygon pBasePolygon1,CPolygon pBasePolygon2, CPolygonSet TempPolygonSet, List<int> AnzahlDachflaechen, List<int> RelIndexDachInReihe)
        {
            int IndexDachInReihe=AnzahlDaecherInReihe;

            AnzahlDachflaechen.Clear();
            RelIndexDachInReihe.Clear();

            // The two outer groups are created regardless of the house count; for fewer than three
            // houses the remaining count is zero or less and no further group follows.
            IndexDachInReihe -= 2;

            // Die beiden Mauerwände
            CPolygon pPolygon = pBasePolygon1.CreateCopy(TempPolygonSet);
            pPolygon.Name = string.Format("1 + {0}",2*AnzahlDaecherInReihe);
            AnzahlDachflaechen.Add(2);
            RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_ohne_Bereich_J_mit_FG);

            pPolygon = pBasePolygon2.CreateCopy(TempPolygonSet);
            pPolygon.Name = string.Format("2 + {0}", 2*AnzahlDaecherInReihe-1);
            AnzahlDachflaechen.Add(2);
            RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_ohne_FG);

            if(IndexDachInReihe > 0)
            {
                int AnzahlDaecherBeiHaus = Math.Min(2, IndexDachInReihe);
                IndexDachInReihe -= AnzahlDaecherBeiHaus;
                pPolygon = pBasePolygon1.CreateCopy(TempPolygonSet);
                if (AnzahlDaecherBeiHaus == 1)
                {
                    pPolygon.Name = "3+4";
                }
                else
                {
                    pPolygon.Name = string.Format("3+4+{0}+{1}", 2*AnzahlDaecherInReihe-3, 2*AnzahlDaecherInReihe-2);
                }
                // Twice the house count, since each house in these groups adds two faces, as "3+4"
                // for a single house shows.
                AnzahlDachflaechen.Add(2 * AnzahlDaecherBeiHaus);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_0_8_CPE_ohne_Bereich_J_ohne_FG);
            }

            if(IndexDachInReihe > 0)
            {
                pPolygon = pBasePolygon1.CreateCopy(TempPolygonSet);
                pPolygon.Name = string.Format("5-{0}", 2 * AnzahlDaecherInReihe - 4);
                AnzahlDachflaechen.Add(2 * IndexDachInReihe);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_0_6_CPE_ohne_Bereich_J_ohne_FG);
            }
        }
        /// <summary>
        /// Applies the same rename to every edge of the polygon; what counts as a match is left to
        /// CEdge.ReplaceEigenschaft.
        /// </summary>
        private static void ReplaceAusmittlungsname(CPolygon pPolygon, string EdgeOldName, string EdgeNewName)
        {
            foreach (CEdge Polyedge in pPolygon.Edges)
            {
                Polyedge.ReplaceEigenschaft(EdgeOldName, EdgeNewName);
            }
        }
        /// <summary>
        /// Saddle roof row: inner copies rename eave and ridge edges to low and high eave; the
        /// isolated copies swap them, the low eave becoming ridge and the high one eave, so the
        /// inner valley faces count as trough faces.
        /// </summary>
        private static void PrepareHaeuserInReihe_SattelReihe(int AnzahlDaecherInReihe,CPolygon pSattelBasePolygon1, CPolygon pSattelBasePolygon2, CPolygonSet TempPolygonSet, List<int> AnzahlDachflaechen, List<int> RelIndexDachInReihe)
        {
            int IndexDachInReihe=AnzahlDaecherInReihe;
            // The four renamed templates are copied into this local set, not TempPolygonSet; only
            // the copies made with TempPolygonSet below form the groups.
            CPolygonSet SattelPolygonSet = new CPolygonSet();
            CPolygon pSattelPolygonInnen1 = pSattelBasePolygon1.CreateCopy(SattelPolygonSet);
            CPolygon pSattelPolygonInnen2 = pSattelBasePolygon2.CreateCopy(SattelPolygonSet);

            ReplaceAusmittlungsname(pSattelPolygonInnen1, "Traufe", "niedrige Traufe");
            ReplaceAusmittlungsname(pSattelPolygonInnen1, "First", "hohe Traufe");
            ReplaceAusmittlungsname(pSattelPolygonInnen2, "Traufe", "niedrige Traufe");
            ReplaceAusmittlungsname(pSattelPolygonInnen2, "First", "hohe Traufe");

            // Copied from the already renamed inner polygons, so the renames below act on the low
            // and high eave names.
            CPolygon pSattelPolygonIsoliert1 = pSattelPolygonInnen1.CreateCopy(SattelPolygonSet);
            CPolygon pSattelPolygonIsoliert2 = pSattelPolygonInnen2.CreateCopy(SattelPolygonSet);

            ReplaceAusmittlungsname(pSattelPolygonIsoliert1, "niedrige Traufe", "First");
            ReplaceAusmittlungsname(pSattelPolygonIsoliert1, "hohe Traufe", "Traufe");
            ReplaceAusmittlungsname(pSattelPolygonIsoliert2, "niedrige Traufe", "First");
            ReplaceAusmittlungsname(pSattelPolygonIsoliert2, "hohe Traufe", "Traufe");

            // Die 4 Polygone für die Ausgangssituation
            AnzahlDachflaechen.Clear();
            RelIndexDachInReihe.Clear();

            CPolygon pPolygon = pSattelPolygonInnen1.CreateCopy(TempPolygonSet);
            pPolygon.Name = string.Format("1+{0}", 2*AnzahlDaecherInReihe);
            // The first group holds one house but two faces. Trace for 4 houses: "1+8" with 2,
            // "2+3+6+7" with 4, "4 bis 5" with 2, 8 faces in all; the first group uses the inner
            // template, the others the isolated one.
            IndexDachInReihe -= 1;
            AnzahlDachflaechen.Add(2);
            RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_mit_Bereich_J_mit_FG);
            if (IndexDachInReihe > 0)
            {
                int AnzahlDaecherBeiHaus = Math.Min(2, IndexDachInReihe);
                pPolygon = pSattelPolygonIsoliert1.CreateCopy(TempPolygonSet);
                if (AnzahlDaecherBeiHaus == 1)
                {
                    pPolygon.Name = "2+3";
                }
                else
                {
                    pPolygon.Name = string.Format("2+3+{0}+{1}", 2*AnzahlDaecherInReihe-2, 2*AnzahlDaecherInReihe-1);
                }
                IndexDachInReihe -= AnzahlDaecherBeiHaus;
                AnzahlDachflaechen.Add(2 * AnzahlDaecherBeiHaus);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_CPE_ohne_Bereich_J_ohne_FG);
            }
            if (IndexDachInReihe > 0)
            {
                pPolygon = pSattelPolygonIsoliert1.CreateCopy(TempPolygonSet);
                pPolygon.Name = string.Format("4 bis {0}", 2*AnzahlDaecherInReihe -3);
                AnzahlDachflaechen.Add(2 * IndexDachInReihe);
                RelIndexDachInReihe.Add(CDachReihen.RelIndexDachInReihe_0_6_CPE_ohne_Bereich_J_ohne_FG);
            }
        }
        /// <summary>
        /// Polygone.Count picks the helper: one polygon means the shed case, two mean trough or
        /// saddle depending on the first polygon. Any other count runs no helper, so the two lists
        /// are not cleared and keep what they held.
        /// </summary>
        public static void PrepareHaeuserInReihe(int AnzahlDaecherInReihe, List<CPolygon> Polygone, CPolygonSet TempPolygonSet, List<int> AnzahlDachflaechen, List<int> RelIndexDachInReihe)
        {
            if (Polygone.Count == 1) // Sheddach, etc. Alle Häuser verwenden dasselbe Polygon.
            {
                PrepareHaeuserInReihe_Sheddach(AnzahlDaecherInReihe, Polygone[0], TempPolygonSet, AnzahlDachflaechen, RelIndexDachInReihe);
            }
            else if (Polygone.Count == 2)
            {
                if (CTrogdachHelper.IstTrogdachTeilflaeche(Polygone[0]))
                {
                    PrepareHaeuserInReihe_TrogReihe(AnzahlDaecherInReihe, Polygone[0], Polygone[1], TempPolygonSet, AnzahlDachflaechen, RelIndexDachInReihe);
                }
                else
                {
                    PrepareHaeuserInReihe_SattelReihe(AnzahlDaecherInReihe, Polygone[0], Polygone[1], TempPolygonSet, AnzahlDachflaechen, RelIndexDachInReihe);
                }
            }
            // Polygone is replaced only when TempPolygonSet is non-empty and holds exactly one
            // polygon per list entry; otherwise it keeps its input.
            if (TempPolygonSet.Polygone.Count > 0 && TempPolygonSet.Polygone.Count == AnzahlDachflaechen.Count && TempPolygonSet.Polygone.Count == RelIndexDachInReihe.Count)
            {
                Polygone.Clear();
                Polygone.AddRange(TempPolygonSet.Polygone);
            }
        }

        /// <summary>
        /// Sets each vertex's z where a vertical edge at its x and y meets the plane. One edge
        /// object is reused, its end vertices overwritten per vertex at z 0 and 1; when
        /// GetDurchstosspunkt reports no hit, the vertex keeps its old z.
        /// </summary>
        private static void InitZWert(CPlane pEbene,List<CVertex> Vertices)
        {
            CVertex v1 = new CVertex();
            CVertex v2 = new CVertex();
            CEdge pEdge = new CEdge(v1, v2);
            for (int i = 0; i < Vertices.Count; i++)
            {
                CVertex p = Vertices[i];
                v1.x = p.x;
                v1.y = p.y;
                v1.z = 0;
                v2.x = p.x;
                v2.y = p.y;
                v2.z = 1;
                CVertex pDP;
                if (pEbene.GetDurchstosspunkt(pEdge, out pDP))
                {
                    p.z = pDP.z;
                }
            }
        }
        /// <summary>
        /// Adds strips over the parts of the object's x range outside the row-house section, each
        /// reaching one unit past the bounds. Example: MinObj (0,0), MaxObj (10,6), start 2, width
        /// 5 give a left strip x -1 to 2 and a right strip x 7 to 11, both y -1 to 7.
        /// </summary>
        public static void BuildAbzugsflaechen(CVector2D MinObj, CVector2D MaxObj, double m_ReihenhausStart, double m_ReihenhausBreite, CPolygon pEbenenPolygon, CPolygonSet PolygonSet)
        {
            CPlane pEbene = new CPlane(pEbenenPolygon);

            CPolygon pPolygon=null;
            // Polygon links
            if (m_ReihenhausStart > 0.001)
            {
                pPolygon = CMakePolygon.MakePolygon4(PolygonSet, new CVector2D(MinObj.x - 1, MinObj.y - 1), new CVector2D(MinObj.x + m_ReihenhausStart, MinObj.y - 1), new CVector2D(MinObj.x + m_ReihenhausStart, MaxObj.y + 1), new CVector2D(MinObj.x - 1, MaxObj.y + 1), true);
                PolygonSet.Polygone.Add(pPolygon);
            }

            // Polygon rechts
            double Breite = MaxObj.x - MinObj.x;
            
            // The 0.001 tolerance skips the strip when the section ends at the right bound; in the
            // example 7 < 9.999, so it is built.
            if (m_ReihenhausStart + m_ReihenhausBreite < Breite - 0.001)
            {
                pPolygon = CMakePolygon.MakePolygon4(PolygonSet, new CVector2D(MinObj.x + m_ReihenhausStart + m_ReihenhausBreite, MinObj.y - 1), new CVector2D(MaxObj.x + 1, MinObj.y - 1), new CVector2D(MaxObj.x + 1, MaxObj.y + 1), new CVector2D(MinObj.x + m_ReihenhausStart + m_ReihenhausBreite, MaxObj.y + 1), true);
                PolygonSet.Polygone.Add(pPolygon);
            }

            // Runs over all of PolygonSet.Vertices, not only those of the strips just added.
            InitZWert(pEbene, PolygonSet.Vertices);
        }
    }
}
