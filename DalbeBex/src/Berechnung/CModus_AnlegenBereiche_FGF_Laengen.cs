/*
 * Carries the input and output of the F/G/F length assignment. The constructor reads the length of
 * the calculation object's edge and of the norm roof type edge, caps e4 at the edge length, and
 * creates one length item per zone name; CModus_AnlegenBereicheFG.InitLaengen then writes into
 * these items.
 */
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
    public class CModus_AnlegenBereiche_FGF_Laengen
    {

        public double LaengeEdgeBerechnungsObject;
        public double LaengeNormDachtypEdge;
        public double e4;

        public CModus_AnlegenBereiche_Laengen_Item F1;
        public CModus_AnlegenBereiche_Laengen_Item F2;
        public CModus_AnlegenBereiche_Laengen_Item G;

        public CModus_AnlegenBereiche_FGF_Laengen(
            CEdge _pEdgeBerechnungsObject,
            CEdge _pNormDachtypEdge,
            double _e4,
            string _NameF1,
            string _NameG,
            string _NameF2)
        {
            this.LaengeEdgeBerechnungsObject = _pEdgeBerechnungsObject.GetLaenge();
            this.LaengeNormDachtypEdge = _pNormDachtypEdge.GetLaenge();

            this.e4 = _e4;
            // Example: edge 2.5 and e4 3 gives e4 2.5, so a single F zone never runs past the
            // edge; two F zones can still add up to more than it.
            if (this.e4 > this.LaengeEdgeBerechnungsObject)
            {
                this.e4 = this.LaengeEdgeBerechnungsObject;
            }

            this.F1 = new CModus_AnlegenBereiche_Laengen_Item(_NameF1);
            this.F2 = new CModus_AnlegenBereiche_Laengen_Item(_NameF2);
            this.G = new CModus_AnlegenBereiche_Laengen_Item(_NameG);
        }
        /// <summary>
        /// Counts the named F zones, 0 to 2, leaving G out; the layouts subtract e4 from the norm
        /// edge once for each.
        /// </summary>
        public int CountCountFBereicheMinName()
        {
            int nCount = 0;
            if (!string.IsNullOrEmpty(this.F1.Name))
            {
                nCount++;
            }
            if (!string.IsNullOrEmpty(this.F2.Name))
            {
                nCount++;
            }
            return nCount;
        }

    }
}
