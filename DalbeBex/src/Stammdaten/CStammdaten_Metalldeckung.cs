/*
 * Stammdaten list of CWindsogSteildachMetalldeckung from resource Metalldeckung.xml, XML name MA.
 */
using ObbeNex.DocView;
using DalbeBex.Stammdaten;

namespace DalbeBex.Stammdaten
{
    public class CStammdaten_Metalldeckung : CStammdaten_Windsog<CWindsogSteildachMetalldeckung>
    {
        public CStammdaten_Metalldeckung() : base("Metalldeckung.xml", "MA")
        {}
    }
}
