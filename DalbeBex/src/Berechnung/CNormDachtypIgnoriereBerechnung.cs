/*
 * Roof type that marks a surface to be left out of the calculation: every edge gets
 * CWindsogBerechnungsTyp_IgnoriereBerechnung. With no dialog values, its preview is a fixed
 * rectangle at height 0.
 */
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypIgnoriereBerechnung : CBaseNormDachtyp
    {
        public override T_BaseNormDachtyp GetTyp()
        {
            return T_BaseNormDachtyp.IgnoriereBerechnung;
        }

        public override CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            return new CWindsogBerechnungsTyp_IgnoriereBerechnung();
        }

        public override string GetName()
        {
            return "ignoriere bei Berechnung";
        }


        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
        {
            // Fixed preview size: 10 along x and 20 along y, coloured like the flat roof surface.
            double Breite = 10;
            double Laenge = 20;
            CVertex v0 = new CVertex(0, 0, 0);
            CVertex v1 = new CVertex(Breite, 0, 0);
            CVertex v2 = new CVertex(Breite, Laenge, 0);
            CVertex v3 = new CVertex(0, Laenge, 0);
            CPolygon pPolygon = CMakePolygon.MakePolygon4(pPolygonSet, v0, v1, v2, v3, true);
            pPolygonSet.Polygone.Add(pPolygon);
            CEigenschaftenNamen.SetDachflaeche(pPolygon);
            pPolygon._ForegroundColor = Xamarin.Forms.Color.FromRgb(222, 92, 30);
        }
    }
}
