/*
 * Flat-roof type that starts from the L-shaped preset outline of six points.
 */
using FenbeVan.BasePolygon;
using ObbeNex.Base;
using FenbeVan.Assistenten;

namespace FenbeVan.Dachtypen
{
    class CFlachdach_LForm : CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_LForm()
            : base("L - Form", "flachdach_lform.png")
        {
            SetGrundrissPunkte_LForm();
        }

    }
}
