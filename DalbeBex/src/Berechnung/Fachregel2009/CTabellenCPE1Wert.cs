/*
 * Table cpe entry for one roof pitch with a single coefficient, passed to the base as both values.
 */
using System.Collections.Generic;
using ObbeNex;
using FenbeVan.BasePolygon;
using FenbeVan;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CTabellenCPE1Wert : CTabellenCPEWert
    {
        public CTabellenCPE1Wert(
            double _Neigung,
            double _cpe1)
            : base(_Neigung, _cpe1, _cpe1)
        { }
    }
}
