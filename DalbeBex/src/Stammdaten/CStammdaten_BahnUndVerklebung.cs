/*
 * Stammdaten list of CWindsogSteildachBahnVerklebung from resource BahnVerklebung.xml, XML name
 * AA.
 */
using ObbeNex.DocView;
using DalbeBex.Stammdaten;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_BahnUndVerklebung : CStammdaten_Windsog<CWindsogSteildachBahnVerklebung>
    {
        public CStammdaten_BahnUndVerklebung() : base("BahnVerklebung.xml", "AA")
        {}
    }
}
