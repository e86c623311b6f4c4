/*
 * Holds one record of integer factors and spacings for the item at BahnIndex, two error flags and
 * a double BefJeQM. Clear resets it to defaults, and IsEqual compares two records.
 */
using System;
namespace DalbeBex.Berechnung

{

    public class CWindsogSteildachBahnBefestigerBefestigungsschema
    {
        public int BahnIndex;
        public int FaktorMittenbefestigung_Naht;
        public int FaktorObergurt;
        public int BefestAbstand;
        public int AbstandLinien;

        public bool Fehler_FaktorMittenbefestigung;
        public bool Fehler_AbstandLinien;

        public double BefJeQM;

        /// <summary>
        /// Delegates to Clear so new and reset instances start from identical defaults.
        /// </summary>
        public CWindsogSteildachBahnBefestigerBefestigungsschema()
        {
            Clear();
        }

        public void Clear()
        {
            BahnIndex = 0;
            // Both factors reset to 1, not 0, unlike the other integers.
            FaktorMittenbefestigung_Naht = 1;
            FaktorObergurt = 1;
            BefestAbstand = 0;
            AbstandLinien = 0;
            Fehler_FaktorMittenbefestigung = false;
            Fehler_AbstandLinien = false;
            BefJeQM = 0;
        }

        /// <summary>
        /// Other is dereferenced without a null check. The error flags are not compared.
        /// </summary>
        public bool IsEqual(CWindsogSteildachBahnBefestigerBefestigungsschema Other)
        {
            if (BahnIndex != Other.BahnIndex)
                return false;
            if (FaktorMittenbefestigung_Naht != Other.FaktorMittenbefestigung_Naht)
                return false;
            if (FaktorObergurt != Other.FaktorObergurt)
                return false;
            if (BefestAbstand != Other.BefestAbstand)
                return false;
            if( AbstandLinien != Other.AbstandLinien)
                return false;
            // BefJeQM is compared with a tolerance: 2.500 vs 2.508 (diff 0.008) counts as equal,
            // while 2.500 vs 2.510 does not.
            if (Math.Abs(BefJeQM - Other.BefJeQM) >= 0.009)
                return false;

            return true;
        }
    }

}
