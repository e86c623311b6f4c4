/*
 * Flat-roof type that starts from the T-shaped preset outline of eight points.
 */
using FenbeVan.BasePolygon;
using ObbeNex.Base;
using FenbeVan.Assistenten;

namespace FenbeVan.Dachtypen
{
    class CFlachdach_TForm : CBaseFlachdachFlaechenTyp
    {
        public CFlachdach_TForm()
            : base("T - Form", "flachdach_tform.png")
        {
            SetGrundrissPunkte_TForm();
        }
    }
}
