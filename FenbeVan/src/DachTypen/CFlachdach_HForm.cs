/*
 * Flat-roof type named "H - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_HForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_HForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_HForm() : base( "H - Form", "flachdach_hform.png")
        {
            SetGrundrissPunkte_HForm();
        }
    }
}
