/*
 * Roof type for penetrations: it reports T_BaseNormDachtyp.None and a fixed name. It picks its
 * calculation type from the pitched-roof norm stored in the WindsogBerechnung and ignores the edge
 * passed in. It has no 3D preview.
 */
using ObbeNex;
using FenbeVan.BasePolygon;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypDurchdringungBasis : CBaseNormDachtyp
    {
        public override string GetName()
        {
            return "Durchdringung";
        }

        public override T_BaseNormDachtyp GetTyp()
        {
            return T_BaseNormDachtyp.None;
        }

        public override CBaseWindsogBerechnungsTyp GetWindsogBerechnungsTyp(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            return GetBaseWindsogBerechnungsTypDurchdringung(
                WindsogBerechnung.m_Steildach_Windsognorm);
        }

        /// <summary>
        /// Produces no preview geometry and raises the ASSERT.
        /// </summary>
        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
        {
            CObject.ASSERT(false);
        }

        /// <summary>
        /// Static, so the same choice by norm is available without an instance; any norm other than
        /// the two handled gives null, which callers must handle.
        /// </summary>
        public static CBaseWindsogBerechnungsTyp GetBaseWindsogBerechnungsTypDurchdringung(DalbeBex.Types.T_WindsogSteildach_Windsognorm m_Windsognorm)
        {
            if (m_Windsognorm == DalbeBex.Types.T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                return (new DalbeBex.Berechnung.Fachregel2009.CWindsogBerechnungsTyp_Fachregel2009_Durchdringung());
            }
            else if (m_Windsognorm == DalbeBex.Types.T_WindsogSteildach_Windsognorm.EUROCODE2005)
            {
                return (new DalbeBex.Berechnung.Eurocode2005.CWindsogBerechnungsTyp_Durchdringung());
            }
            return null;
        }
    }
}
