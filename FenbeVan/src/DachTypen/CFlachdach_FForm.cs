/*
 * Flat-roof type named "F - Form" whose constructor loads preset floor-plan points via
 * SetGrundrissPunkte_FForm.
 */
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    class CFlachdach_FForm:CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_FForm() : base( "F - Form", "flachdach_fform.png")
        {
            SetGrundrissPunkte_FForm();
        }
    }
}
