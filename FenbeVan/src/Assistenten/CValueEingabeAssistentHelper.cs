/*
 * Bundles the settings for entering one double value: a main title, a value name, a unit, a
 * minimum and a maximum, and a getter/setter delegate pair. It also holds an optional fixed
 * preview drawing and an optional extra text with its own value. The constructor fills everything
 * except the extra-text fields, which stay off until SetSupportLochText is called on the built
 * object. Seven static factories each build a new CPolygonSet from hard-coded coordinates, as
 * filled polygons made through CMakePolygon.MakePolygon plus line edges; blue triangles and a blue
 * line mark one span of each drawing. The factories take no input and read no fields, so every
 * call returns an equal drawing, whose type matches the constructor's preview parameter.
 * UpdateVorschau is a virtual hook with an empty body here.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// All state sits in public fields, so any code holding an instance can read or overwrite any
    /// setting after construction; nothing here keeps the fields consistent with each other.
    /// </summary>
    public class CValueEingabeAssistentHelper
    {
        /// <summary>
        /// Fixed preview drawing supplied at construction; it holds default(CPolygonSet) when the
        /// constructor's last argument is omitted.
        /// </summary>
        public CPolygonSet m_FestesVorschauBild;
        /// <summary>
        /// Title and value label are stored exactly as passed; this class never reads them again.
        /// </summary>
        public String m_MainTitle;
        public String m_ValueName;

        /// <summary>
        /// Write and read callbacks for the edited value; both work on double, matching the
        /// delegate types declared at the end of the class.
        /// </summary>
        public T_SetValue m_SetValue;
        /// <summary>
        /// Read-side callback; if null was passed to the constructor, invoking this field throws a
        /// NullReferenceException, so callers that allow null must check first.
        /// </summary>
        public T_GetValue m_GetValue;

        /// <summary>
        /// Stays false, the bool default, until SetSupportLochText runs; the constructor never
        /// touches it or the two fields below.
        /// </summary>
        public bool m_bSupportLochText;
        /// <summary>
        /// Extra text paired with m_LochValue; it is only meaningful once m_bSupportLochText is
        /// true.
        /// </summary>
        public String m_ViewLochText;
        /// <summary>
        /// Value that goes with m_ViewLochText; it keeps the double default 0 until
        /// SetSupportLochText assigns it.
        /// </summary>
        public double m_LochValue;

        /// <summary>
        /// Unit text shown with the value; stored as given.
        /// </summary>
        public String m_Einheit;
        /// <summary>
        /// Lower and upper bounds are stored exactly as passed; nothing in this class compares them
        /// with each other or clamps a value against them, e.g. min 5 and max 2 are accepted
        /// unchanged.
        /// </summary>
        public double m_MinValue;
        public double m_MaxValue;

        /// <summary>
        /// Copies every argument into its field and nothing more: no validation, no calls to the
        /// delegates, and no change to the extra-text fields, which keep their defaults until
        /// SetSupportLochText is called.
        /// </summary>
        public CValueEingabeAssistentHelper(String _MainTitle, String _ValueName, String _Einheit, double _MinValue, double _MaxValue,
                               T_SetValue _SetValue, T_GetValue _GetValue, CPolygonSet _FestesVorschauBild = default)
        {
            m_Einheit = _Einheit;
            m_MinValue = _MinValue;
            m_MaxValue = _MaxValue;

            m_MainTitle = _MainTitle;
            m_ValueName = _ValueName;

            // The delegates are kept by reference, so the getter and setter act on whatever object
            // they were bound to when created.
            m_SetValue = _SetValue;
            m_GetValue = _GetValue;

            // When the optional argument is omitted, this stores default(CPolygonSet) rather than
            // one of the factory drawings below.
            m_FestesVorschauBild = _FestesVorschauBild;
        }

        /// <summary>
        /// Turns on the extra-text option and sets its text and value in one call; with no
        /// arguments it still sets the flag, pairing an empty text with the value 0. Calling it
        /// again simply overwrites both fields, and there is no method here that turns the flag
        /// back off.
        /// </summary>
        public void SetSupportLochText(String _ViewLochText = "", double _LochValue = 0)
        {
            // The flag is set before the text and value, but since nothing runs in between, the
            // order has no effect on readers.
            m_bSupportLochText = true;
            m_ViewLochText = _ViewLochText;

            // The value is stored as given, with no check against m_MinValue or m_MaxValue.
            m_LochValue = _LochValue;
        }

        /// <summary>
        /// Protected, so only this class and derived classes can call it. It builds a drawing of
        /// two blue triangles joined by a blue line, a light grey eight-point outline with a white
        /// rectangle and a thin strip on it, and red edges with thickness 3 and 4 tracing the lower
        /// part of that outline.
        /// </summary>
        protected static CPolygonSet CreateVorschauDachknickEingabe()
        {
            // One list is reused for every shape: it is cleared and refilled before each
            // MakePolygon call, so each call sees only that shape's vertices at the time it runs.
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            //Müsterhaus
            VertexList.Clear();
            // Triangle with its apex at (12.83, -9.98) and a 0.5-wide base at y -9.55, so it is
            // 0.43 tall; together with the triangle below, it marks the two ends of the blue line
            // at x 12.83.
            VertexList.Add(new CVertex(12.83, -9.98));
            VertexList.Add(new CVertex(13.08, -9.55));
            VertexList.Add(new CVertex(12.58, -9.55));
            // MakePolygon receives both the target set and the vertex list, but the result is
            // still added to Polygone explicitly on the next lines.
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            // Both triangles get solid hatching and the RGB colour (0, 128, 255), the same as the
            // marker line drawn between them.
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Mirror triangle: its apex is at (12.83, -5.98) and its base at y -6.41, pointing the
            // opposite way. The two apexes are 4.0 apart in y (-5.98 minus -9.98), close to the y
            // span -6 to -10 of the first red edge.
            VertexList.Clear();
            VertexList.Add(new CVertex(12.83, -5.98));
            VertexList.Add(new CVertex(12.58, -6.41));
            VertexList.Add(new CVertex(13.08, -6.41));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Light grey outline: from (14.72, -6) it goes to a lowest y of -12.83 at x 17.83,
            // then back up to y -0.28; the top and bottom sides share the x values 14.72 and
            // 20.92.
            VertexList.Clear();
            VertexList.Add(new CVertex(14.72, -6));
            VertexList.Add(new CVertex(15, -10));
            VertexList.Add(new CVertex(17.83, -12.83));
            VertexList.Add(new CVertex(20.66, -10));
            VertexList.Add(new CVertex(20.92, -6));
            VertexList.Add(new CVertex(20.92, -6));
            VertexList.Add(new CVertex(20.92, -0.28));
            VertexList.Add(new CVertex(14.72, -0.28));
            // Reuses the variable name for every later polygon; each assignment takes a new
            // MakePolygon result, so earlier polygons already in Polygone are unaffected.
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // White rectangle 1.2 wide (17.21 to 18.41) and 1.6 tall (-3.7 to -2.1), inside the
            // grey outline.
            VertexList.Clear();
            VertexList.Add(new CVertex(17.21, -2.1));
            VertexList.Add(new CVertex(17.21, -3.7));
            VertexList.Add(new CVertex(18.41, -3.7));
            VertexList.Add(new CVertex(18.41, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Strip 1.4 wide and 0.1 tall sitting on the top side (y -2.1) of the white rectangle
            // and overhanging it by 0.1 on each side; Style and colour are not set, so it keeps
            // the defaults of CPolygon.
            VertexList.Clear();
            VertexList.Add(new CVertex(18.51, -2.1));
            VertexList.Add(new CVertex(18.51, -2));
            VertexList.Add(new CVertex(17.11, -2));
            VertexList.Add(new CVertex(17.11, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            // Added to the set even without style, so it is part of the returned drawing with
            // whatever defaults CPolygon has.
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Blue marker line, thickness 2, joining the two triangle apexes at x 12.83.
            CEdge Naechste_Linie = new CEdge(new CVertex(12.83, -9.98), new CVertex(12.83, -5.98));
            Naechste_Linie._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255); Naechste_Linie.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            // Red edges follow the outline's lower vertices in order, from (14.7, -6) down to
            // (17.83, -12.83) and back to y -6; the first segment has thickness 3 and the other
            // three have thickness 4.
            Naechste_Linie = new CEdge(new CVertex(14.7, -6), new CVertex(15, -10));
            Naechste_Linie._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0); Naechste_Linie.Liniendicke = 3;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            Naechste_Linie = new CEdge(new CVertex(15, -10), new CVertex(17.83, -12.83));
            Naechste_Linie._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0); Naechste_Linie.Liniendicke = 4;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            Naechste_Linie = new CEdge(new CVertex(17.83, -12.83), new CVertex(20.66, -10));
            Naechste_Linie._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0); Naechste_Linie.Liniendicke = 4;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            Naechste_Linie = new CEdge(new CVertex(20.66, -10), new CVertex(20.96, -6));
            Naechste_Linie._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0); Naechste_Linie.Liniendicke = 4;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            // Thickness-1 edge with no colour set, running back along y -6 and closing the red
            // edges into a loop.
            Naechste_Linie = new CEdge(new CVertex(20.96, -6), new CVertex(14.7, -6));
            Naechste_Linie.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(Naechste_Linie);

            // Returns the new set; no state is kept, so each call allocates a fresh drawing.
            return VorschauPolygonSet;
        }

        /// <summary>
        /// Protected factory for a walled shape: a light grey 12 by 6 rectangle with two white
        /// rectangles, a darker grey rectangle and two thin strips, topped by a red six-point
        /// shape; a blue marker at x -2.5 spans y -11 to -6.
        /// </summary>
        protected static CPolygonSet CreateVorschauHoeheWalmtraufeEingabe()
        {
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            // Light grey base rectangle from (0, 0) to (12, -6); the red shape further down starts
            // on its y -6 side.
            VertexList.Clear();
            VertexList.Add(new CVertex(0, 0));
            VertexList.Add(new CVertex(12, 0));
            VertexList.Add(new CVertex(12, -6));
            VertexList.Add(new CVertex(0, -6));
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Two white rectangles, each 1.2 wide and 1.8 tall (y -4 to -2.2), at x 2 and x 5.13.
            VertexList.Clear();
            VertexList.Add(new CVertex(2, -4));
            VertexList.Add(new CVertex(3.2, -4));
            VertexList.Add(new CVertex(3.2, -2.2));
            VertexList.Add(new CVertex(2, -2.2));
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.13, -4));
            VertexList.Add(new CVertex(6.33, -4));
            VertexList.Add(new CVertex(6.33, -2.2));
            VertexList.Add(new CVertex(5.13, -2.2));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Mid grey (128, 128, 128) rectangle 1.5 wide and 3.2 tall, reaching y 0.01, just past
            // the base rectangle's y 0 side.
            VertexList.Clear();
            VertexList.Add(new CVertex(8.87, -3.19));
            VertexList.Add(new CVertex(10.37, -3.19));
            VertexList.Add(new CVertex(10.37, 0.01));
            VertexList.Add(new CVertex(8.87, 0.01));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(128, 128, 128);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Thin 0.1-tall strips on top of each white rectangle (y -2.2 to -2.1), each 0.1 wider
            // than its rectangle on both sides, e.g. 1.9 to 3.3 against 2 to 3.2; they keep the
            // CPolygon defaults for style and colour.
            VertexList.Clear();
            VertexList.Add(new CVertex(1.9, -2.2));
            VertexList.Add(new CVertex(3.3, -2.2));
            VertexList.Add(new CVertex(3.3, -2.1));
            VertexList.Add(new CVertex(1.9, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.03, -2.2));
            VertexList.Add(new CVertex(6.43, -2.2));
            VertexList.Add(new CVertex(6.43, -2.1));
            VertexList.Add(new CVertex(5.03, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Red shape 13 wide (x -0.5 to 12.5), overhanging the base by 0.5 on each side; the
            // vertical sides run from y -6 to -11, then slope 1.73 in x over 1 in y to the side at
            // y -12.
            VertexList.Clear();
            VertexList.Add(new CVertex(-0.5, -6));
            VertexList.Add(new CVertex(-0.5, -11));
            VertexList.Add(new CVertex(1.23, -12));
            VertexList.Add(new CVertex(10.77, -12));
            VertexList.Add(new CVertex(12.5, -11));
            VertexList.Add(new CVertex(12.5, -6));
            CPolygon _PolygonGarage2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage2.Style = T_HatchStyle.Solid;
            _PolygonGarage2._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage2);

            // Triangle with its apex at (-2.5, -11) and its base at y -10.57, matching the y where
            // the red shape's vertical sides end.
            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -11));
            VertexList.Add(new CVertex(-2.25, -10.57));
            VertexList.Add(new CVertex(-2.75, -10.57));
            CPolygon _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -11));
            VertexList.Add(new CVertex(-2.25, -10.57));
            VertexList.Add(new CVertex(-2.75, -10.57));
            _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -11));
            VertexList.Add(new CVertex(-2.25, -10.57));
            VertexList.Add(new CVertex(-2.75, -10.57));
            _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            // Opposite triangle with its apex at (-2.5, -6), the red shape's lower y; the two
            // apexes are 5 apart in y.
            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -6));
            VertexList.Add(new CVertex(-2.75, -6.43));
            VertexList.Add(new CVertex(-2.25, -6.43));
            _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            // Blue marker line of thickness 2 between the apexes (-11 to -6), the same span as the
            // red shape's vertical sides.
            CEdge _Edge2 = new CEdge(new CVertex(-2.5, -11), new CVertex(-2.5, -6));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);
            //Garage + Terasse
            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, 0), new CVertex(8.87 - 0.05, -3.25));
            // Three edges outline the mid grey rectangle 0.05 outside it (x 8.82 to 10.42, y 0 to
            // -3.25), leaving the y 0 side open.
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, -3.25), new CVertex(10.37 + 0.05, -3.25));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(10.37 + 0.05, -3.25), new CVertex(10.37 + 0.05, 0));
            VorschauPolygonSet.Edges.Add(_Edge2);

            // Short thickness-2 edge 0.15 long at y -1.31, starting 0.16 inside the mid grey
            // rectangle's left side.
            _Edge2 = new CEdge(new CVertex(8.87 + 0.16, -1.31), new CVertex(8.87 + 0.31, -1.31));
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);
            //Ende Terasse/Garage

            return VorschauPolygonSet;
        }

        /// <summary>
        /// Protected factory matching CreateVorschauHoeheWalmtraufeEingabe in the base rectangle,
        /// openings and outline edges, but the red shape's vertical sides stop at y -10, the blue
        /// marker spans y -10 to -6, and an extra edge crosses the red shape at y -10.
        /// </summary>
        protected static CPolygonSet CreateVorschauHoeheMansardeEingabe()
        {
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            VertexList.Clear();
            VertexList.Add(new CVertex(0, 0));
            VertexList.Add(new CVertex(12, 0));
            VertexList.Add(new CVertex(12, -6));
            VertexList.Add(new CVertex(0, -6));
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(2, -4));
            VertexList.Add(new CVertex(3.2, -4));
            VertexList.Add(new CVertex(3.2, -2.2));
            VertexList.Add(new CVertex(2, -2.2));
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.13, -4));
            VertexList.Add(new CVertex(6.33, -4));
            VertexList.Add(new CVertex(6.33, -2.2));
            VertexList.Add(new CVertex(5.13, -2.2));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(8.87, -3.19));
            VertexList.Add(new CVertex(10.37, -3.19));
            VertexList.Add(new CVertex(10.37, 0.01));
            VertexList.Add(new CVertex(8.87, 0.01));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(128, 128, 128);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(1.9, -2.2));
            VertexList.Add(new CVertex(3.3, -2.2));
            VertexList.Add(new CVertex(3.3, -2.1));
            VertexList.Add(new CVertex(1.9, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.03, -2.2));
            VertexList.Add(new CVertex(6.43, -2.2));
            VertexList.Add(new CVertex(6.43, -2.1));
            VertexList.Add(new CVertex(5.03, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Red shape with vertical sides from y -6 to -10, then sloping 1.73 in x over 2 in y
            // to the side at y -12; the slope is twice as steep in y as in the Walmtraufe variant
            // (1 over 1.73).
            VertexList.Clear();
            VertexList.Add(new CVertex(-0.5, -6));
            VertexList.Add(new CVertex(-0.5, -10));
            VertexList.Add(new CVertex(1.23, -12));
            VertexList.Add(new CVertex(10.77, -12));
            VertexList.Add(new CVertex(12.5, -10));
            VertexList.Add(new CVertex(12.5, -6));
            CPolygon _PolygonGarage2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage2.Style = T_HatchStyle.Solid;
            _PolygonGarage2._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage2);

            // Triangle apex at (-2.5, -10), base at y -9.57: the marker's end follows the shorter
            // vertical sides.
            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -10));
            VertexList.Add(new CVertex(-2.25, -9.57));
            VertexList.Add(new CVertex(-2.75, -9.57));
            CPolygon _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -6));
            VertexList.Add(new CVertex(-2.75, -6.43));
            VertexList.Add(new CVertex(-2.25, -6.43));
            _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            // Blue marker of thickness 2 from y -10 to -6, a span of 4, one less than in
            // CreateVorschauHoeheWalmtraufeEingabe.
            CEdge _Edge2 = new CEdge(new CVertex(-2.5, -10), new CVertex(-2.5, -6));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);

            //Garage + Terasse
            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, 0), new CVertex(8.87 - 0.05, -3.25));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, -3.25), new CVertex(10.37 + 0.05, -3.25));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(10.37 + 0.05, -3.25), new CVertex(10.37 + 0.05, 0));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.87 + 0.16, -1.31), new CVertex(8.87 + 0.31, -1.31));
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);
            //Ende Terasse/Garage
            _Edge2 = new CEdge(new CVertex(-0.5, -10), new CVertex(12.5, -10));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            return VorschauPolygonSet;
        }

        /// <summary>
        /// Public factory: a light grey 5.6 by 3 rectangle with six white rectangles in two rows of
        /// three, and a blue marker at x -1 spanning almost the full rectangle height.
        /// </summary>
        static public CPolygonSet CreateVorschauTraufhoeheEingabe_Flachdach()
        {
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            // Small triangle with its apex at (-1, -1.99) and a 0.2-wide base at y -1.82, so it is
            // 0.17 tall, much smaller than the triangles in the other factories.
            VertexList.Clear();
            VertexList.Add(new CVertex(-1, -1.99));
            VertexList.Add(new CVertex(-1.1, -1.82));
            VertexList.Add(new CVertex(-0.9, -1.82));
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(-1, -1.99));
            VertexList.Add(new CVertex(-1.1, -1.82));
            VertexList.Add(new CVertex(-0.9, -1.82));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Opposite triangle with its apex at (-1, 0.97), base at y 0.79; the apexes are 2.96
            // apart, just under the rectangle's height of 3.
            VertexList.Clear();
            VertexList.Add(new CVertex(-1, 0.97));
            VertexList.Add(new CVertex(-1.1, 0.79));
            VertexList.Add(new CVertex(-0.9, 0.79));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Light grey rectangle from x 0 to 5.6 and y -2 to 1; its vertices are listed starting
            // from the y 1 side.
            VertexList.Clear();
            VertexList.Add(new CVertex(0, 1));
            VertexList.Add(new CVertex(0, -2));
            VertexList.Add(new CVertex(5.6, -2));
            VertexList.Add(new CVertex(5.6, 1));
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // First of six white rectangles, each 1.2 by 0.6: columns start at x 0.6, 2.2 and 3.8
            // (gap 0.4, with 0.6 left at each end of the 5.6 width), rows span y -1 to -0.4 and 0
            // to 0.6.
            VertexList.Clear();
            VertexList.Add(new CVertex(0.6, -1));
            VertexList.Add(new CVertex(1.8, -1));
            VertexList.Add(new CVertex(1.8, -0.4));
            VertexList.Add(new CVertex(0.6, -0.4));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(2.2, -1));
            VertexList.Add(new CVertex(3.4, -1));
            VertexList.Add(new CVertex(3.4, -0.4));
            VertexList.Add(new CVertex(2.2, -0.4));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(3.8, -1));
            VertexList.Add(new CVertex(5, -1));
            VertexList.Add(new CVertex(5, -0.4));
            VertexList.Add(new CVertex(3.8, -0.4));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Upper row, added right to left; the three x ranges repeat those of the lower row.
            VertexList.Clear();
            VertexList.Add(new CVertex(3.8, 0));
            VertexList.Add(new CVertex(5, 0));
            VertexList.Add(new CVertex(5, 0.6));
            VertexList.Add(new CVertex(3.8, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(2.2, 0));
            VertexList.Add(new CVertex(3.4, 0));
            VertexList.Add(new CVertex(3.4, 0.6));
            VertexList.Add(new CVertex(2.2, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(0.6, 0));
            VertexList.Add(new CVertex(1.8, 0));
            VertexList.Add(new CVertex(1.8, 0.6));
            VertexList.Add(new CVertex(0.6, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Blue marker of thickness 5 from y -1.9 to 0.9, stopping short of both apexes (-1.99
            // and 0.97) so that it ends within the triangles.
            CEdge _Edge2 = new CEdge(new CVertex(-1, -1.9), new CVertex(-1, 0.9));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 5;
            VorschauPolygonSet.Edges.Add(_Edge2);

            return VorschauPolygonSet;
        }

        /// <summary>
        /// Public factory reusing the base rectangle, openings and outline edges of
        /// CreateVorschauHoeheWalmtraufeEingabe, topped by a plain red rectangle, with the blue
        /// marker spanning the base's full height from y -6 to 0.
        /// </summary>
        public static CPolygonSet CreateVorschauTraufhoeheEingabe_Steildach()
        {
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            VertexList.Clear();
            VertexList.Add(new CVertex(0, 0));
            VertexList.Add(new CVertex(12, 0));
            VertexList.Add(new CVertex(12, -6));
            VertexList.Add(new CVertex(0, -6));
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(2, -4));
            VertexList.Add(new CVertex(3.2, -4));
            VertexList.Add(new CVertex(3.2, -2.2));
            VertexList.Add(new CVertex(2, -2.2));
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.13, -4));
            VertexList.Add(new CVertex(6.33, -4));
            VertexList.Add(new CVertex(6.33, -2.2));
            VertexList.Add(new CVertex(5.13, -2.2));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(8.87, -3.19));
            VertexList.Add(new CVertex(10.37, -3.19));
            VertexList.Add(new CVertex(10.37, 0.01));
            VertexList.Add(new CVertex(8.87, 0.01));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(128, 128, 128);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(1.9, -2.2));
            VertexList.Add(new CVertex(3.3, -2.2));
            VertexList.Add(new CVertex(3.3, -2.1));
            VertexList.Add(new CVertex(1.9, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(5.03, -2.2));
            VertexList.Add(new CVertex(6.43, -2.2));
            VertexList.Add(new CVertex(6.43, -2.1));
            VertexList.Add(new CVertex(5.03, -2.1));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Triangle apex at (-2.5, -6), base at y -5.57, pointing toward the red rectangle's
            // side.
            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, -6));
            VertexList.Add(new CVertex(-2.25, -5.57));
            VertexList.Add(new CVertex(-2.75, -5.57));
            CPolygon _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            // Triangle apex at (-2.5, 0), base at y -0.43, on the base rectangle's y 0 side; the
            // two apexes are 6 apart, the full base height.
            VertexList.Clear();
            VertexList.Add(new CVertex(-2.5, 0));
            VertexList.Add(new CVertex(-2.75, -0.43));
            VertexList.Add(new CVertex(-2.25, -0.43));
            _PolygonStaender2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender2.Style = T_HatchStyle.Solid;
            _PolygonStaender2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender2);

            // Red rectangle 13 by 6 (x -0.5 to 12.5, y -6 to -12) with no sloped corners; its
            // vertices are listed starting from the far corner.
            VertexList.Clear();
            VertexList.Add(new CVertex(12.5, -12));
            VertexList.Add(new CVertex(12.5, -6));
            VertexList.Add(new CVertex(-0.5, -6));
            VertexList.Add(new CVertex(-0.5, -12));            
            CPolygon _PolygonGarage2 = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage2.Style = T_HatchStyle.Solid;
            _PolygonGarage2._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 0, 0);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage2);

            // Blue marker of thickness 2 from y -6 to 0, across the grey base rather than the red
            // part.
            CEdge _Edge2 = new CEdge(new CVertex(-2.5, -6), new CVertex(-2.5, 0));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);
            //Garage + Terasse
            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, 0), new CVertex(8.87 - 0.05, -3.25));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.87 - 0.05, -3.25), new CVertex(10.37 + 0.05, -3.25));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(10.37 + 0.05, -3.25), new CVertex(10.37 + 0.05, 0));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.87 + 0.16, -1.31), new CVertex(8.87 + 0.31, -1.31));
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);

            return VorschauPolygonSet;
        }

        /// <summary>
        /// Public factory: a thin zigzag polyline from (0, 0) to (26.35, 0) with two small peaks at
        /// y -4.98, and a blue horizontal marker at y -6.98 whose ends sit under those peaks at x
        /// 6.71 and 19.64.
        /// </summary>
        public static CPolygonSet CreateVorschauObergurtEingabe()
        {
            List<CVertex> VertexList;
            CPolygonSet VorschauPolygonSet = new CPolygonSet();
            CPolygon _PolygonStaender;

            // The list is created here with a collection initializer instead of empty-then-filled;
            // it is cleared and reused for the following triangles as in the other factories.
            VertexList = new List<CVertex>
            {
                new CVertex(19.64, -6.98),
                new CVertex(18.98, -6.65),
                new CVertex(18.98, -7.31)
            };
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(19.64, -6.98));
            VertexList.Add(new CVertex(18.98, -6.65));
            VertexList.Add(new CVertex(18.98, -7.31));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(19.64, -6.98));
            VertexList.Add(new CVertex(18.98, -6.65));
            VertexList.Add(new CVertex(18.98, -7.31));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Triangle with its apex at (6.71, -6.98) and its base at x 7.37, pointing in -x; the
            // triangle above points in +x from x 18.98 to 19.64, so both point outward along the
            // marker.
            VertexList.Clear();
            VertexList.Add(new CVertex(6.71, -6.98));
            VertexList.Add(new CVertex(7.37, -7.31));
            VertexList.Add(new CVertex(7.37, -6.65));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);


            // Blue marker of thickness 2, 12.93 long (19.64 minus 6.71), the same x distance as
            // between the two zigzag peaks.
            CEdge _Edge2 = new CEdge(new CVertex(19.64, -6.98), new CVertex(6.71, -6.98));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 2;
            VorschauPolygonSet.Edges.Add(_Edge2);

            // The zigzag is made of separate CEdge segments, each starting where the last ended;
            // the sloped ones cover 1.5 in x and 2.6 in y, between 0.5-long flats at y -2.6.
            _Edge2 = new CEdge(new CVertex(0, 0), new CVertex(1, 0));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(1, 0), new CVertex(2.5, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(2.5, -2.6), new CVertex(3, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(3, -2.6), new CVertex(4.5, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            // No Liniendicke set here, so this flat keeps the CEdge default thickness; the same
            // holds for the segments starting at x 6.92 and 25.35.
            _Edge2 = new CEdge(new CVertex(4.5, -5.2), new CVertex(6.5, -5.2));
            VorschauPolygonSet.Edges.Add(_Edge2);

            // Small peak: up 0.22 and over 0.21 to (6.71, -4.98), then back to y -5.2 at x 6.92;
            // the second peak at x 19.64 has the same shape.
            _Edge2 = new CEdge(new CVertex(6.5, -5.2), new CVertex(6.71, -4.98));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(6.71, -4.98), new CVertex(6.92, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(6.92, -5.2), new CVertex(8.92, -5.2));
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(8.92, -5.2), new CVertex(10.42, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(10.42, -2.6), new CVertex(10.92, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(10.92, -2.6), new CVertex(12.42, 0));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(12.42, 0), new CVertex(13.92, 0));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(13.92, 0), new CVertex(15.42, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(15.42, -2.6), new CVertex(15.92, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(15.92, -2.6), new CVertex(17.42, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(17.42, -5.2), new CVertex(19.42, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            // Second peak at (19.64, -4.98), the x of the marker's right triangle apex.
            _Edge2 = new CEdge(new CVertex(19.42, -5.2), new CVertex(19.64, -4.98));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(19.64, -4.98), new CVertex(19.85, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(19.85, -5.2), new CVertex(21.85, -5.2));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(21.85, -5.2), new CVertex(23.35, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(23.35, -2.6), new CVertex(23.85, -2.6));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            _Edge2 = new CEdge(new CVertex(23.85, -2.6), new CVertex(25.35, 0));
            _Edge2.Liniendicke = 1;
            VorschauPolygonSet.Edges.Add(_Edge2);

            // Final flat from x 25.35 to 26.35 at y 0, level with the starting flat from 0 to 1.
            _Edge2 = new CEdge(new CVertex(25.35, 0), new CVertex(26.35, 0));
            VorschauPolygonSet.Edges.Add(_Edge2);

            return VorschauPolygonSet;
        }




        /// <summary>
        /// Public factory: a light grey shape with a 5 by 1 notch cut into its y -3 side, six white
        /// rectangles, and a short blue marker inside the notch spanning y -3 to -2.
        /// </summary>
        public static CPolygonSet CreateVorschauAttikahoeheEingabe()
        {
            List<CVertex> VertexList = new List<CVertex>();
            CPolygonSet VorschauPolygonSet = new CPolygonSet();

            // Eight-point outline: x 0 to 5.6 and up to y 1; two 0.3-wide legs reach y -3 while
            // the part between x 0.3 and 5.3 stops at y -2, leaving the notch.
            VertexList.Clear();
            VertexList.Add(new CVertex(0, 1));
            VertexList.Add(new CVertex(0, -3));
            VertexList.Add(new CVertex(0.3, -3));
            VertexList.Add(new CVertex(0.3, -2));
            VertexList.Add(new CVertex(5.3, -2));
            VertexList.Add(new CVertex(5.3, -3));
            VertexList.Add(new CVertex(5.6, -3));
            VertexList.Add(new CVertex(5.6, 1));
            CPolygon _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(192, 192, 192);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Triangle apex at (1, -3), base at y -2.83: marks the legs' end at y -3.
            VertexList.Clear();
            VertexList.Add(new CVertex(1, -3));
            VertexList.Add(new CVertex(0.9, -2.83));
            VertexList.Add(new CVertex(1.1, -2.83));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            VertexList.Clear();
            VertexList.Add(new CVertex(1, -3));
            VertexList.Add(new CVertex(0.9, -2.83));
            VertexList.Add(new CVertex(1.1, -2.83));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Triangle apex at (1, -2), base at y -2.17, pointing the other way: marks the notch
            // floor, so the marker spans 1.
            VertexList.Clear();
            VertexList.Add(new CVertex(1, -2));
            VertexList.Add(new CVertex(0.9, -2.17));
            VertexList.Add(new CVertex(1.1, -2.17));
            _PolygonStaender = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonStaender.Style = T_HatchStyle.Solid;
            _PolygonStaender._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonStaender);

            // Six white 1.2 by 0.6 rectangles in two rows of three; columns start at x 0.3, 1.8
            // and 3.3 (gaps 0.3), rows at y -1 to -0.4 and 0 to 0.6.
            VertexList.Clear();
            VertexList.Add(new CVertex(0.3, -1));
            VertexList.Add(new CVertex(1.5, -1));
            VertexList.Add(new CVertex(1.5, -0.4));
            VertexList.Add(new CVertex(0.3, -0.4));
            CPolygon _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(1.8, -1));
            VertexList.Add(new CVertex(3, -1));
            VertexList.Add(new CVertex(3, -0.4));
            VertexList.Add(new CVertex(1.8, -0.4));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(3.3, -1));
            VertexList.Add(new CVertex(4.5, -1));
            VertexList.Add(new CVertex(4.5, -0.4));
            VertexList.Add(new CVertex(3.3, -0.4));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(3.3, 0));
            VertexList.Add(new CVertex(4.5, 0));
            VertexList.Add(new CVertex(4.5, 0.6));
            VertexList.Add(new CVertex(3.3, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(1.8, 0));
            VertexList.Add(new CVertex(3, 0));
            VertexList.Add(new CVertex(3, 0.6));
            VertexList.Add(new CVertex(1.8, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            VertexList.Clear();
            VertexList.Add(new CVertex(0.3, 0));
            VertexList.Add(new CVertex(1.5, 0));
            VertexList.Add(new CVertex(1.5, 0.6));
            VertexList.Add(new CVertex(0.3, 0.6));
            _PolygonGarage = CMakePolygon.MakePolygon(VorschauPolygonSet, VertexList);
            _PolygonGarage.Style = T_HatchStyle.Solid;
            _PolygonGarage._ForegroundColor = Xamarin.Forms.Color.FromRgb(255, 255, 255);
            VorschauPolygonSet.Polygone.Add(_PolygonGarage);

            // Blue marker of thickness 4 joining the triangle bases (-2.83 to -2.17) rather than
            // their apexes, so the triangles close its ends.
            CEdge _Edge2 = new CEdge(new CVertex(1, -2.83), new CVertex(1, -2.17));
            _Edge2._ForegroundColor = Xamarin.Forms.Color.FromRgb(0, 128, 255);
            _Edge2.Liniendicke = 4;
            VorschauPolygonSet.Edges.Add(_Edge2);

            return VorschauPolygonSet;
        }

        /// <summary>
        /// Delegate types for the getter and setter fields; both work on double only, so any value
        /// is passed through as a double with no conversion.
        /// </summary>
        public delegate double T_GetValue();
        /// <summary>
        /// Matches m_SetValue; receives the new value, with no range check made by this class.
        /// </summary>
        public delegate void T_SetValue(double val);        
        /// <summary>
        /// Virtual hook with an empty body here: calling it on this class leaves the given
        /// PolygonSet and all fields unchanged, and a derived class can override it to redraw the
        /// preview.
        /// </summary>
        public virtual void UpdateVorschau(CPolygonSet PolygonSet)
        {
            return;
        }
    }

}
