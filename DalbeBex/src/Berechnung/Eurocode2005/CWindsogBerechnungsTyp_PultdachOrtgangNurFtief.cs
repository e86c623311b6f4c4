/*
 * Mono-pitch verge variant that gives both outer regions the low F name, whatever the heights of
 * the edge ends.
 */
using ObbeNex;
using FenbeVan.BasePolygon;
using static FenbeVan.BasePolygon.CEdge;

namespace DalbeBex.Berechnung.Eurocode2005
{
    public class CWindsogBerechnungsTyp_PultdachOrtgangNurFtief : CWindsogBerechnungsTyp_PultdachOrtgang_Base
    {
        public CWindsogBerechnungsTyp_PultdachOrtgangNurFtief()
            : base("Pultdach", "Ortgang nur H tief", "PultDachOrtgangNurHtief")
        {
        }

        protected override void GetFNamen(double z1, double z2, out string NameF1, out string NameF2)
        {
            // z1 and z2 are ignored here, so both outer sides get the same name and table.
            NameF1 = NameF2 = PultdachNameFtief;
        }
    }
}
