/*
 * Holds the tile-clamp spacing options offered for a roof. Each option pairs a divisor with a long
 * and a short label. The list is built from roof pitch, wind-suction standard and clamp type,
 * ordered from least to most fastening.
 */
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using DalbeBex.Types;
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CZiegelKlammerVerlegung
    {
        /// <summary>
        /// The labels show the meaning: 0 means no fastening, 3 every third tile, 2 every second, 1
        /// every tile, and 0.5 two clamps per tile.
        /// </summary>
        public double Teiler;
        public string BezeichnungKurz;
        public string Bezeichnung;
        public CZiegelKlammerVerlegung()
        {
            this.Teiler = 0;
            this.BezeichnungKurz = this.Bezeichnung = "";
        }
        public CZiegelKlammerVerlegung(double _Teiler, string _Bezeichnung, string _BezeichnungKurz)
        {
            this.Teiler = _Teiler;
            this.Bezeichnung = _Bezeichnung;
            this.BezeichnungKurz = _BezeichnungKurz;
        }
    };
    public class CZiegelKlammerVerlegungArray : List<CZiegelKlammerVerlegung>
    {
        public CZiegelKlammerVerlegungArray(T_ZiegelKlammerTyp ZiegelKlammerTyp, T_WindsogSteildach_Windsognorm Norm, double DachNeigung)
        {
            // A pitch above 65 degrees only allows fastening every tile, so the options without
            // fastening or with wider spacing are left out.
            if (CWindsogBerechnung.DachneigungGroesser65Grad(DachNeigung))
            {
                this.Add(new CZiegelKlammerVerlegung(1, "Jeden Ziegel befestigen", "jeden"));
            }
            else if (Norm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                this.Add(new CZiegelKlammerVerlegung(0, "ohne Befestigung", "ohne"));
                this.Add(new CZiegelKlammerVerlegung(3, "Jeden 3. Ziegel befestigen", "jeden 3."));
                this.Add(new CZiegelKlammerVerlegung(2, "Jeden 2. Ziegel befestigen", "jeden 2."));
                this.Add(new CZiegelKlammerVerlegung(1, "Jeden Ziegel befestigen", "jeden"));
            }
            else
            {
                this.Add(new CZiegelKlammerVerlegung(0, "ohne Befestigung", "ohne"));
                this.Add(new CZiegelKlammerVerlegung(2, "Jeden 2. Ziegel befestigen", "jeden 2."));
                this.Add(new CZiegelKlammerVerlegung(1, "Jeden Ziegel befestigen", "jeden"));
            }
            // The double option is added after any branch, so a steep roof with two clamps gets
            // two entries: every tile and doubled.
            if (ZiegelKlammerTyp == T_ZiegelKlammerTyp.ZweiKlammern)
            {
                this.Add(new CZiegelKlammerVerlegung(0.5, "Jeden Ziegel doppelt befestigen", "doppelt"));
            }
        }
    };
}
