using System.Collections.Generic;
using CWindsogBerechnungsTypListe = System.Collections.Generic.Dictionary<DalbeBex.Berechnung.E_WINDSOG_BLATT_TYP, DalbeBex.Berechnung.CWindsogBerechnungsTyp>;
using ObbeNex; using ObbeNex.Geometry; using ObbeNex.Units; using ObbeNex.Tupel; using ObbeNex.Output; using ObbeNex.Eurocode;
using FenbeVan.BasePolygon;
using FenbeVan.Database;
using FenbeVan.AddOn;
using FenbeVan;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CTabellenCPE1Wert : CTabellenCPEWert
    {
        /// <summary>
        /// With only one value given, the same cpe1 is passed as both table values to the base
        /// class, so both read the same.
        /// </summary>
        public CTabellenCPE1Wert(
            double _Neigung,
            double _cpe1)
            : base(_Neigung, _cpe1, _cpe1)
        { }
    }
}
