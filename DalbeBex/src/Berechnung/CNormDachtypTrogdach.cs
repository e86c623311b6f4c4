/*
 * A Satteldach variant that keeps its base's name formatting, slope comparison and edge-type
 * choice, but reports Trogdach and builds its preview with both slopes negated.
 */
using ObbeNex;
using FenbeVan.BasePolygon;
using DalbeBex.Types;
using DalbeBex.Berechnung.Eurocode2005;
using DalbeBex.Berechnung.Fachregel2009;

namespace DalbeBex.Berechnung
    {
    public class CNormDachtypTrogdach : CNormDachtypSatteldach
        {
        public override T_BaseNormDachtyp GetTyp()
            {
            return T_BaseNormDachtyp.Trogdach;
            }

        protected override string GetNameDirekt()
            {
            return "Trogdach";
            }

        public override void InitFlaechePolygonSet3DVorschau(CPolygonSet pPolygonSet)
            {
            // Same positions as in Satteldach, with Neigung1 and Neigung2 sign-flipped.
            InitAusmittlung(Dialog.m_Laenge, Dialog.m_Breite, -Dialog.m_Neigung1, 90, -Dialog.m_Neigung2, 90);
            InitPolygonSet(pPolygonSet);
            return;
            }
        }
    }
