/*
 * Abstract class under CBaseWindsogBerechnungsTyp that adds no members and passes its three
 * constructor strings unchanged to that base.
 */
using ObbeNex;
using FenbeVan;
using FenbeVan.BasePolygon;



namespace DalbeBex.Berechnung.Eurocode2005
{
    public abstract class CWindsogBerechnungsTyp_Base_Eurocode2005 : CBaseWindsogBerechnungsTyp
    {

        public CWindsogBerechnungsTyp_Base_Eurocode2005( string _Haupttyp, string _Bezeichnung, string _BerechnungsName ) : base( _Haupttyp, _Bezeichnung, _BerechnungsName ) { }

    }

}
