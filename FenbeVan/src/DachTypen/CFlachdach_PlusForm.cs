/*
 * Flat-roof type named "Plus - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_PlusForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_PlusForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_PlusForm() : base( "Plus - Form", "flachdach_plusform.png")
        {
            SetGrundrissPunkte_PlusForm();
        }
    }
}
