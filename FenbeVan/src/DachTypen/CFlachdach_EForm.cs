/*
 * Flat-roof type named "E - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_EForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_EForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_EForm() : base( "E - Form", "flachdach_eform.png")
        {
            SetGrundrissPunkte_EForm();
        }
    }
}
