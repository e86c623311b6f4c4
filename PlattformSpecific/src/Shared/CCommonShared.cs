using System;

namespace PlattformSpecific.Shared
{
    /// <summary>
    /// Größenrechnung, die plattformspezifische Teile (PDF-Ausgabe) mit ObbeNex teilen.
    /// </summary>
    public static class CCommonShared
    {
        /// <summary>
        /// Größte Ausgabegröße innerhalb cxMax x cyMax mit dem Seitenverhältnis von cxSoll : cySoll
        /// (wie ImageWithZoom.GetKorrektSize). Ohne Sollmaß wird die Maximalgröße geliefert.
        /// </summary>
        public static void GetKorrektSize(double cxSoll, double cySoll, double cxMax, double cyMax, out double cxResult, out double cyResult)
        {
            cxResult = cxMax;
            cyResult = cyMax;
            if (cxSoll == 0 || cySoll == 0)
                return;
            double fr = cxSoll / cySoll;
            cxResult = cyMax * fr;
            if (cxResult > cxMax)
            {
                cyResult = cyMax * cxMax / cxResult;
                cxResult = cxMax;
            }
        }

        /// <summary>
        /// Größte Seitenlänge und Pixelzahl einer gerenderten PDF-Seite (ARGB: 4 Byte je Pixel).
        /// </summary>
        public const double MaxPDFSeitenlaenge = 4096;
        public const double MaxPDFPixel = 8000000;

        /// <summary>
        /// Verkleinert cx x cy unter Erhalt des Seitenverhältnisses, bis beide Grenzen eingehalten sind.
        /// </summary>
        public static void ReduceSizeForMaximumPDFOutput(ref double cx, ref double cy)
        {
            double Faktor = 1;
            double MaxSeite = Math.Max(cx, cy);
            if (MaxSeite > MaxPDFSeitenlaenge)
                Faktor = MaxPDFSeitenlaenge / MaxSeite;
            if (cx * cy * Faktor * Faktor > MaxPDFPixel)
                Faktor = Math.Sqrt(MaxPDFPixel / (cx * cy));
            cx *= Faktor;
            cy *= Faktor;
        }
    }
}
