/*
 * Builds a plan-view polygon set from a parent set. It copies the parent, optionally splits it
 * into row-house parts, clears the hatching of every polygon, and then creates fresh dimension
 * lines along one chosen polygon. PrepareGrundrissBemassung picks that polygon and adds one
 * dimension per edge through AddBemassung. When a roof-surface polygon shares the edge,
 * AddBemassung uses that polygon's own edge instead.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using System.Collections.Generic;

namespace FenbeVan.BasePolygon
{
    public static class CCreateAufsichtPolygonSet
    {
        public static CPolygonSet Create(CPolygonSet Parent, bool IstFlachdach, bool IstReihenhausTyp, double ReihenhausStart, double ReihenhausBreite, int AnzahlDaecherInReihe)
        {
            if (Parent == null)
            {
                return null;
            }

            CPolygonSet Result = Parent.CreateCopy();

            if (IstReihenhausTyp)
            {
                //die Polygone müssen auseinandergerissen werden
                CAuftrennenPolygonSet ap = new CAuftrennenPolygonSet(Result);
                ap.Auftrennen(true, true, ReihenhausStart, ReihenhausBreite);
            }

            foreach (CPolygon p in Result.Polygone)
            {
                p.Style = T_HatchStyle.HS_LEER;
            }

            PrepareGrundrissBemassung(Result,IstFlachdach);

            return Result;
        }

        /// <summary>
        /// For a flat roof the first polygon is used without checking its kind. Otherwise the
        /// search returns the last polygon that counts as a base area, or null if there is none or
        /// the set is empty.
        /// </summary>
        private static CPolygon GetPolygonFuerGrundrissBemassung(CPolygonSet ps, bool IstFlachdach)
        {
            if (ps == null) return null;
            if (ps.Polygone == null) return null;
            if (ps.Polygone.Count == 0) return null;

            if (IstFlachdach)
            {
                return ps.Polygone[0];
            }

            
            for (int i = ps.Polygone.Count - 1; i >= 0; i--)//von hinten nach vorn, damit das Polygon mit der größten
            {                                               //Eckenzahl gefunden wird
                CPolygon p = ps.Polygone[i];
                if (CEigenschaftenNamen.IstGrundflaeche(p))
                {
                    return p;
                }
            }
           
            return null;
        }

        private static void AddBemassung(CPolygonSet ps, CEdge pEdge, int AbstandInFontHoehe, string ZusatzText)
        {
            CEdge e = pEdge;

            List<CPolygon> pologone = ps.FindPolygone(pEdge);
            CPolygon p = null;
            // The loop runs downward and keeps overwriting p, so among the roof polygons holding
            // the edge, the one with the lowest index wins.
            for (int i = pologone.Count - 1; i >= 0; i--)
            {
                CPolygon p1 = pologone[i];
                if (CEigenschaftenNamen.IstDachflaeche(p1))
                {
                    p = p1;
                }
            }

            if (p != null) //so muss die gleiche edge zur Ermittlung des Offsets genommen werden
            {
                List<CEdge> edges = new List<CEdge>();
                p.GetEdges(edges, null, true);
                foreach (CEdge p1 in edges)
                {
                    // The matching edge object of the roof polygon replaces pEdge, so the
                    // dimension refers to that polygon's own edge instance.
                    if (p1.IstGleich(pEdge, true))
                    {
                        e = p1;
                        break;
                    }
                }
            }

            CBemassung b = new CBemassung(e);
            b.AbstandInFontHoehe = 1;
            b.ZusatzText = ZusatzText;
            ps.Bemassung.Add(b);
        }
        private static void PrepareGrundrissBemassung(CPolygonSet ps, bool IstFlachdach)
        {
            // Existing dimensions are cleared first so that repeated calls do not stack them. If
            // no polygon qualifies, the set ends up with no dimensions.
            ps.Bemassung.Clear();

            CPolygon p = GetPolygonFuerGrundrissBemassung(ps, IstFlachdach);
            if (p != null)
            {
                foreach (CEdge e in p.Edges)
                {
                    AddBemassung(ps, e, 1, "");
                }
            }

        }

    }
}
