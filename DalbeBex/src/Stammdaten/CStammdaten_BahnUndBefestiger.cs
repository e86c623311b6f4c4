/*
 * Stammdaten list of CWindsogSteildachBahnUndBefestiger from resource BahnBefestiger.xml, XML name
 * AA.
 */
using ObbeNex.DocView;
using DalbeBex.Stammdaten;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_BahnUndBefestiger : CStammdaten_Windsog<CWindsogSteildachBahnUndBefestiger>
    {
        public CStammdaten_BahnUndBefestiger() : base("BahnBefestiger.xml", "AA")
        {}
    }
}
