/*
 * Flat-roof type named "freier Grundriss"; unlike the preset forms, its constructor sets no
 * floor-plan points, only name and picture.
 */
using ObbeNex;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    public class CFlachdach_FreieEingabe:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_FreieEingabe() : base( "freier Grundriss", "flachdach_freie_eingabe.png")
        {
        }
    }
}
