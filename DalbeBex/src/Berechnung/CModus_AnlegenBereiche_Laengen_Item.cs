/*
 * One zone's assigned length along the edge, plus flags saying whether its length and width get a
 * dimension.
 */
using System;

namespace DalbeBex.Berechnung
{
    public class CModus_AnlegenBereiche_Laengen_Item
    {
        public string Name;
        public double Laenge;
        public Boolean bMitMass_Laenge;
        public Boolean bMitMass_Breite;

        public CModus_AnlegenBereiche_Laengen_Item(string _Name)
        {
            this.Name = _Name;
        }

        /// <summary>
        /// False for an unnamed zone or a length below 0.001, for example a G clamped to 0.
        /// </summary>
        public bool HabeBereichUndLaenge()
        {
            if (string.IsNullOrEmpty(Name))
            {
                return false;
            }
            if (Laenge < 0.001)
            {
                return false;
            }
            return true;
        }
    }
}
