/*
 * Fills a caller-supplied list of surface types with flat-roof shapes. AddTypen_Simple appends one
 * rectangle type, and AddTypen_Komplex appends eight outline variants in a fixed order. Neither
 * clears the list, so repeated calls append duplicates.
 */
using FenbeVan.Dachtypen;
using FenbeVan.DachTypen;
using System.Collections.Generic;

namespace FenbeVan.Dachtypen
{
    public class CBaseFlachdachTypen
    {
        public static void AddTypen_Simple(List<CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CFlachdach_Rechteck());
        }

        public static void AddTypen_Komplex(List<CBaseFlaechenTyp> Typen)
        {
            Typen.Add(new CFlachdach_LForm());
            Typen.Add(new CFlachdach_UForm());
            Typen.Add(new CFlachdach_TForm());
            Typen.Add(new CFlachdach_ZForm());
            Typen.Add(new CFlachdach_HForm());
            Typen.Add(new CFlachdach_EForm());
            Typen.Add(new CFlachdach_FForm());
            Typen.Add(new CFlachdach_PlusForm());
        }

    }
}
