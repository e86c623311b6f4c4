/*
 * Flat-roof type named "Z - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_ZForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_ZForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_ZForm() : base( "Z - Form", "flachdach_zform.png")
        {
            SetGrundrissPunkte_ZForm();
        }
    }
}
