using System.Collections.Generic;
using C2 = Clipper2Lib;

namespace FenbeVan.PolygonClipper
{
    /// <summary>
    /// The polygon clipper used by CClipperPolygon. The work is done by Clipper2 (Clipper64); this
    /// class only converts the paths and maps the enums by name, since Clipper2 numbers them
    /// differently (its ClipType starts with NoClip).
    /// </summary>
    public class Clipper
    {
        private C2.Clipper64 m_Clipper = new C2.Clipper64();

        /// <summary>
        /// True for a counter-clockwise path (y axis up), i.e. a non-negative area; clockwise paths
        /// are holes.
        /// </summary>
        public static bool Orientation(List<IntPoint> poly)
        {
            return Area(poly) >= 0;
        }

        /// <summary>
        /// Signed area in scaled units; positive for counter-clockwise paths.
        /// </summary>
        public static double Area(List<IntPoint> poly)
        {
            return C2.Clipper.Area(ToPath64(poly));
        }

        /// <summary>
        /// Adds closed paths as subject or clip. Open paths are not used here.
        /// </summary>
        public bool AddPaths(List<List<IntPoint>> ppg, PolyType polyType, bool closed)
        {
            C2.Paths64 Paths = new C2.Paths64();
            foreach (List<IntPoint> p in ppg)
            {
                Paths.Add(ToPath64(p));
            }

            if (polyType == PolyType.ptClip)
                m_Clipper.AddClip(Paths);
            else if (closed)
                m_Clipper.AddSubject(Paths);
            else
                m_Clipper.AddOpenSubject(Paths);

            return Paths.Count > 0;
        }

        /// <summary>
        /// Runs the operation on everything added so far; solution is cleared and receives the
        /// closed result paths (outer paths counter-clockwise, holes clockwise).
        /// </summary>
        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType fillType)
        {
            solution.Clear();
            C2.Paths64 Ergebnis = new C2.Paths64();
            if (!m_Clipper.Execute(GetClipType(clipType), GetFillRule(fillType), Ergebnis))
            {
                return false;
            }

            foreach (C2.Path64 p in Ergebnis)
            {
                List<IntPoint> Path = new List<IntPoint>(p.Count);
                foreach (C2.Point64 pt in p)
                {
                    Path.Add(new IntPoint(pt.X, pt.Y));
                }
                solution.Add(Path);
            }
            return true;
        }

        private static C2.Path64 ToPath64(List<IntPoint> poly)
        {
            C2.Path64 Path = new C2.Path64(poly.Count);
            foreach (IntPoint pt in poly)
            {
                Path.Add(new C2.Point64(pt.X, pt.Y));
            }
            return Path;
        }

        private static C2.ClipType GetClipType(ClipType clipType)
        {
            switch (clipType)
            {
                case ClipType.ctIntersection: return C2.ClipType.Intersection;
                case ClipType.ctUnion:        return C2.ClipType.Union;
                case ClipType.ctDifference:   return C2.ClipType.Difference;
                default:                      return C2.ClipType.Xor;
            }
        }

        private static C2.FillRule GetFillRule(PolyFillType fillType)
        {
            switch (fillType)
            {
                case PolyFillType.pftNonZero:  return C2.FillRule.NonZero;
                case PolyFillType.pftPositive: return C2.FillRule.Positive;
                case PolyFillType.pftNegative: return C2.FillRule.Negative;
                default:                       return C2.FillRule.EvenOdd;
            }
        }
    }
}
