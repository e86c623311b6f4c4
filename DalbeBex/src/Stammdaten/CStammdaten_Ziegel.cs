/*
 * Stammdaten list of CWindsogSteildachZiegel from resource ZiegelKlammern.xml, XML name ZA.
 */
using ObbeNex.DocView;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_Ziegel : CStammdaten_Windsog<CWindsogSteildachZiegel>
    {
        public CStammdaten_Ziegel() : base("ZiegelKlammern.xml", "ZA")
        {}
    }
}
