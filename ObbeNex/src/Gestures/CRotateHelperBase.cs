/*
 * Provides the geometry for rotating a selection of points. The constructor fixes a pivot at the
 * centre of the bounding box of the selected vertices, or of the text object positions when no
 * vertices are selected, and DreheSelected turns each point about that pivot by an angle in
 * degrees. The static helpers supply the building blocks: rotation of one coordinate pair,
 * distance between two points, a signed triangle area, and a signed angle at a corner derived from
 * side lengths. The pivot is computed once and then shared by every later DreheSelected call.
 */
using Xamarin.Forms;
using ObbeNex.Controls;
using SkiaSharp;
using System.Collections.Generic;

namespace ObbeNex.Gestures
{
    public class CRotateHelperBase
    {
        public Xamarin.Forms.Point Drehzentrum;

        public CRotateHelperBase(List<Xamarin.Forms.Point> SelectedVertices, List<Xamarin.Forms.Point> SelectedTextObjects)
        {
            Drehzentrum.X = Drehzentrum.Y = 0;

            // With neither vertices nor text objects selected, the pivot stays at (0,0).
            if ((SelectedVertices.Count + SelectedTextObjects.Count) == 0)
            {
                return;
            }

            double x_min, x_max, y_min, y_max;
            // Start values of ±1e20 let the first point processed replace both bounds on each
            // axis.
            x_min = 1e20;
            x_max = -1e20;
            y_min = 1e20;
            y_max = -1e20;

            UpdateMinMax(SelectedVertices, ref x_min, ref x_max, ref y_min, ref y_max);
            // Text object positions enter the box only when no vertices are selected; when
            // vertices are present, text objects are ignored.
            if (SelectedVertices.Count == 0)
            {
                UpdateMinMax(SelectedTextObjects, ref x_min, ref x_max, ref y_min, ref y_max);
            }


            // The pivot is the box centre, e.g. vertices (0,0) and (4,2) give (2,1).
            Drehzentrum.X = (x_min + x_max) / 2;
            Drehzentrum.Y = (y_min + y_max) / 2;

        }
        //=============================================================================================================
        private static void UpdateMinMax(List<Xamarin.Forms.Point> ptArray, ref double xMin, ref double xMax, ref double yMin, ref double yMax)
        {
            // Widens the four bounds in place; an empty list leaves them unchanged.
            foreach (Xamarin.Forms.Point Vertex in ptArray)
            {
                xMin = System.Math.Min(xMin, Vertex.X);
                xMax = System.Math.Max(xMax, Vertex.X);
                yMin = System.Math.Min(yMin, Vertex.Y);
                yMax = System.Math.Max(yMax, Vertex.Y);
            }
        }
        //=============================================================================================================
        public void DreheSelected(List<Xamarin.Forms.Point> SelectedPoints, List<Xamarin.Forms.Point> OriginalPoints, double Winkel)
        {

            // Expects OriginalPoints to hold at least as many entries as SelectedPoints, index for
            // index. Each point is reset to its original and then rotated by the full Winkel, so
            // repeated calls with a growing angle do not build on earlier results.
            for (int i = 0; i < SelectedPoints.Count; i++)
            {
                Xamarin.Forms.Point ptSelected = SelectedPoints[i];
                Xamarin.Forms.Point ptOriginal = OriginalPoints[i];
                ptSelected.X = ptOriginal.X;
                ptSelected.Y = ptOriginal.Y;
                double x = ptSelected.X;
                double y = ptSelected.Y;
                DreheKoordinaten_Gradian(this.Drehzentrum, ref x, ref y, Winkel);
                ptSelected.X = x;
                ptSelected.Y = y;
                // Point is a value type, so the rotated copy must be stored back into the list.
                SelectedPoints[i] = ptSelected;
            }
        }
        //=============================================================================================================
        public static void DreheKoordinaten_Gradian(Xamarin.Forms.Point Drehzentrum, ref double x, ref double y, double Winkel)
        {
            // Converts degrees to radians, e.g. 90 becomes π/2.
            DreheKoordinaten_Radian(Drehzentrum, ref x, ref y, Winkel * System.Math.PI / 180);
        }
        //=============================================================================================================
        public static void DreheKoordinaten_Radian(Xamarin.Forms.Point Drehzentrum, ref double x, ref double y, double w)
        {
            double x0, y0;
            x0 = Drehzentrum.X;
            y0 = Drehzentrum.Y;
            Xamarin.Forms.Point ptNew = new Xamarin.Forms.Point( x, y);

            double DoppelterAbstandVonDrehzentrum = GetLaenge(Drehzentrum, ptNew);
            // Points closer than 0.001 to the pivot are returned unchanged.
            if (DoppelterAbstandVonDrehzentrum < 0.001)
            {
                return;
            }

            double x_quer, y_quer;
            // Expanded form of rotating (x - x0, y - y0) by w and adding the pivot back: x' = (x -
            // x0)·cos w - (y - y0)·sin w + x0. Example: pivot (0,0), point (1,0) and w = π/2 give
            // (0,1).
            x_quer = x * System.Math.Cos(w) - y * System.Math.Sin(w) - x0 * System.Math.Cos(w) + y0 * System.Math.Sin(w) + x0;
            y_quer = x * System.Math.Sin(w) + y * System.Math.Cos(w) - x0 * System.Math.Sin(w) - y0 * System.Math.Cos(w) + y0;

            x = x_quer;
            y = y_quer;
        }
        //=============================================================================================================
        public static double GetLaenge(Xamarin.Forms.Point A, Xamarin.Forms.Point B)
        {
            double Laenge = System.Math.Sqrt(System.Math.Pow(A.X - B.X, 2) + System.Math.Pow(A.Y - B.Y, 2));
            return Laenge;
        }
        //=============================================================================================================
        public static double GetDreieckFlaeche(Xamarin.Forms.Point A, Xamarin.Forms.Point B, Xamarin.Forms.Point C)
        {
            double res;
            double a = GetLaenge(A, B);
            double b = GetLaenge(B, C);
            double c = GetLaenge(C, A);
            // Heron's formula with half perimeter p. Rounding on nearly collinear points can push
            // the product below zero, and that case is treated as area 0.
            double p = (a + b + c) / 2;
            p = p * (p - a) * (p - b) * (p - c);
            if (p < 0)
            {
                res = 0;
            }
            else
            {
                res = System.Math.Sqrt(p);
            }

            // The cross product sets the sign. For example, A(0,0), B(1,0), C(0,1) gives +1, so
            // the area 0.5 stays positive; swapping B and C makes it -0.5.
            if ((B.X - A.X) * (C.Y - A.Y) - (B.Y - A.Y) * (C.X - A.X) < 0)
            {
                res = -res;
            }

            return res;
        }
        //=============================================================================================================
        public static double  GetWinkelGradian(Xamarin.Forms.Point z, Xamarin.Forms.Point v1, Xamarin.Forms.Point v2)
        {
            double  a, b, c, gamma;
            a = GetLaenge(z, v1);
            b = GetLaenge(v1, v2);
            c = GetLaenge(v2, z);

            // Returns 0 when the product of the two sides meeting at z is at most 0.001, i.e. when
            // v1 or v2 lies almost on z.
            if (a * c <= 0.001)
            {
                return 0;
            }
            // Law of cosines: gamma is the cosine of the angle at z between the directions toward
            // v1 and v2.
            gamma = (a * a + c * c - b * b) / (2 * a * c);
            double Epsilon = 1E-4;
            // Values beyond ±1 by more than 1e-4 return 0; smaller overshoots from rounding are
            // clamped so that Acos stays defined.
            if (gamma < -1 - Epsilon || gamma > 1 + Epsilon)
            {
                return 0;
            }
            if ( gamma < -1)
            {
                gamma = -1;
            }
            if (gamma > 1)
            {
                gamma = 1;
            }
            // Converts to degrees in 0..180, then takes its sign from the triangle's orientation.
            // For example, z(0,0), v1(1,0), v2(0,1) give gamma 0, hence 90 degrees, and the
            // positive area makes the result +90.
            double res = 180 * System.Math.Acos(gamma) / System.Math.PI;
            if (GetDreieckFlaeche(z, v1, v2) < 0)
            {
                res = -res;
            }

            return res;
        }
        //=============================================================================================================
    }
}
