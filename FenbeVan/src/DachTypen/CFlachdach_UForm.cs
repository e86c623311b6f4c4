/*
 * Flat-roof type named "U - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_UForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_UForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_UForm() : base( "U - Form", "flachdach_uform.png")
        {
            SetGrundrissPunkte_UForm();
        }
    }
}
