/*
 * Stammdaten list of CWindsogAuflastItem from resource Auflasten.xml, XML name AA.
 */
using ObbeNex.DocView;
using DalbeBex.Stammdaten;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_AuflastItem : CStammdaten_Windsog<CWindsogAuflastItem>
    {
        public CStammdaten_AuflastItem() : base("Auflasten.xml", "AA")
        {}
    }
}
