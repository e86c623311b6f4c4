/*
 * Flat roof norm type. It keeps its dialog values, reports the parapet height as extra effective
 * height, and always uses CWindsogBerechnungsTyp_Flachdach. It builds a name from its values and
 * draws a 3D preview. The preview is a length-by-width roof rectangle at height 0, plus four flat
 * parapet strips at parapet height when m_Attika is above zero.
 */
using ObbeNex;
using FenbeVan.BasePolygon;
using System;
using System.Text;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypFlachdach : CBaseNormDachtyp
    {
        public CNormDachtypDialogWerteFlachdach Dialog = new CNormDachtypDialogWerteFlachdach();

        public CNormDachtypFlachdach()
        {
            // pDialog refers to this same object, so code working through the base type sees the
            // same values.
            pDialog = Dialog;
        }

        public override double GetZusatzWirksameHoehe()
        {
            return Dialog.m_Attika;
        }
        public override T_BaseNormDachtyp GetTyp()
        {
            return T_BaseNormDachtyp.Flachdach;
        }

        public override CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            return new CWindsogBerechnungsTyp_Flachdach();
        }

        public override string GetName()
        {
            StringBuilder SB = new StringBuilder();
            AppendText(SB, "Flachdach");
            AppendLB(SB, Dialog.m_Laenge, Dialog.m_Breite);
            AppendWert(SB, "Attika:", Dialog.m_Attika);
            return SB.ToString();
        }

        /// <summary>
        /// Builds a flat quad from the segment (x1,y1)-(x2,y2) and the same segment shifted by
        /// (IncrX, IncrY), all at height IncrZ. The first parapet call, for example, spans
        /// (0,0)-(L,0) and is shifted by AttikaBreite in y.
        /// </summary>
        private void AddRechteck(
            CPolygonSet pPolygonSet,
            double IncrX,
            double IncrY,
            double IncrZ,
            double x1,
            double y1,
            double x2,
            double y2)
        {
            CVertex v0 = new CVertex(x1, y1, IncrZ);
            CVertex v1 = new CVertex(x2, y2, IncrZ);
            CVertex v2 = new CVertex(x2 + IncrX, y2 + IncrY, IncrZ);
            CVertex v3 = new CVertex(x1 + IncrX, y1 + IncrY, IncrZ);
            CPolygon pPolygon = CMakePolygon.MakePolygon4(pPolygonSet, v0, v1, v2, v3, true);
            pPolygon._ForegroundColor = Xamarin.Forms.Color.FromRgb(140, 190, 180);
            pPolygonSet.Polygone.Add(pPolygon);
        }

        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
        {
            CVertex v0 = new CVertex(0, 0, 0);
            CVertex v1 = new CVertex(Dialog.m_Laenge, 0, 0);
            CVertex v2 = new CVertex(Dialog.m_Laenge, Dialog.m_Breite, 0);
            CVertex v3 = new CVertex(0, Dialog.m_Breite, 0);
            CPolygon pPolygon = CMakePolygon.MakePolygon4(pPolygonSet, v0, v1, v2, v3, true);
            pPolygonSet.Polygone.Add(pPolygon);
            // Only the roof rectangle is marked as roof surface; the parapet strips are not.
            CEigenschaftenNamen.SetDachflaeche(pPolygon);
            pPolygon._ForegroundColor = Xamarin.Forms.Color.FromRgb(222, 92, 30);
            if (Dialog.m_Attika > 0)
            {
                // Strip width is a tenth of the shorter side, at most 0.5: a 10 by 4 roof gives
                // 0.4, and a 20 by 8 roof gives 0.8, capped to 0.5.
                double AttikaBreite = Math.Min(Math.Min(Dialog.m_Laenge, Dialog.m_Breite) / 10, 0.5);

                // Each strip is shifted toward the inside of the rectangle: +y from the front
                // edge, -y from the back, +x from the left and -x from the right.
                AddRechteck(pPolygonSet, 0, AttikaBreite, Dialog.m_Attika, 0, 0, Dialog.m_Laenge, 0);
                AddRechteck(pPolygonSet, 0, -AttikaBreite, Dialog.m_Attika, 0, Dialog.m_Breite, Dialog.m_Laenge, Dialog.m_Breite);
                AddRechteck(pPolygonSet, AttikaBreite, 0, Dialog.m_Attika, 0, 0, 0, Dialog.m_Breite);
                AddRechteck(pPolygonSet, -AttikaBreite, 0, Dialog.m_Attika, Dialog.m_Laenge, 0, Dialog.m_Laenge, Dialog.m_Breite);
            }
        }

    }
}
